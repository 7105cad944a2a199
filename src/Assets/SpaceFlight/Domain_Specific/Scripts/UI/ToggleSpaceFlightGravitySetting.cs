using UnityEngine;

public class ToggleSpaceFlightGravitySetting : MonoBehaviour
{
    public ToggleSpaceFlightGravitySetting()
    {
    }

    public static ToggleSpaceFlightGravitySetting Attach(GameObject go)
    {
        ToggleSpaceFlightGravitySetting tsfgs = go.AddComponent<ToggleSpaceFlightGravitySetting>();
        return tsfgs;
    }

    void OnGUI()
    {
        int fs = 8;
        if (MR.LS) fs = 10;
        Rect r = ToggleRects.BOTTOM_BUTTONS(0, 0);

        GUI.color = LevelChooser1.ButtonBaseColor;
        SpaceFlightGravitySetting gravity = SpaceFlightGravitySetting.Current;
        if (GUI.Button(r, string.Format("GRAVITY:\n{0} ({1}g)", gravity.Description, gravity.GravityMagnitude), OurStyles.BUTTONBASE(fs)))
        {
            AUDIO.PlayAccept();
            SpaceFlightGravitySetting.AdjustGravitySettingUp();
        }
    }
}
