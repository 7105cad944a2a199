using UnityEngine;

public class ToggleSpaceflightCameras : MonoBehaviour
{
    public ToggleSpaceflightCameras()
    {
    }

    void OnGUI()
    {
        GUI.depth = -10;

        int fs = 13;

        Rect r = MR.SR(.85f, .37f, .15F, .1f);
        GUI.color = LevelChooser1.ButtonOffColor;
        if (DSM.Settings.SpaceFlightEnableSurveillanceCameras.bValue)
            GUI.color = LevelChooser1.ButtonActiveColor;
        if (GUI.Button(r, "SURVEIL.\nCAMERAS", OurStyles.BUTTONBASE(fs) ))
        {
            AUDIO.PlayAccept();

            DSM.Settings.SpaceFlightEnableSurveillanceCameras.bValue = !DSM.Settings.SpaceFlightEnableSurveillanceCameras.bValue;
        }
    }
}
