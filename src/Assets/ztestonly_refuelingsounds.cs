/*
 * While the mouse is held, maps its height on screen to 0 at the bottom and 1 at the top, and
 * passes that value to RefuelingSound.MyUpdate each frame.
 */
using UnityEngine;

public class ztestonly_refuelingsounds : MonoBehaviour {

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            float DestPitch = Input.mousePosition.y / Screen.height;

            RefuelingSound.MyUpdate(DestPitch);
        }
	}


}
