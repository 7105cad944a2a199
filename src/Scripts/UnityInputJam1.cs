using UnityEngine;
using System;

public class UnityInputJam1 : MonoBehaviour
{
    public Func<VAButton> vabToJamFunc;
    // Unity input axis names, e.g. "Horizontal" / "Vertical", or joystick axes "Joy3" / "Joy4".
    public string Horizontal;
    public string Vertical;
    // if given, it says when the "finger" is on the stick; otherwise any deflection counts.
    public Func<bool> ExplicitlySuppliedFingerDown;

    void Update()
    {
        VAButton vabToJam = vabToJamFunc();
        vabToJam.enabled = false;
        vabToJam.output = new Vector2(Input.GetAxis(Horizontal), Input.GetAxis(Vertical));
        vabToJam.outputRaw = vabToJam.output;
        if (ExplicitlySuppliedFingerDown != null)
        {
            vabToJam.fingerDown = ExplicitlySuppliedFingerDown();
        }
        else
        {
            vabToJam.fingerDown = vabToJam.output.x != 0f || vabToJam.output.y != 0f;
        }
    }
}
