using UnityEngine;

public class ToggleTemperature : MonoBehaviour
{
    public ToggleTemperature()
    {
    }

    void OnGUI()
    {
        GUI.depth = -10;
        int fs = 13;
        Rect r = ToggleRects.BOTTOM_BUTTONS(3, 0);

        GUI.color = LevelChooser1.ButtonOffColor;
        if (SETTINGS.EnableEngineTemperature)
            GUI.color = LevelChooser1.ButtonActiveColor;
        if (GUI.Button(r, "ENGINE\nTEMPERATURE", OurStyles.BUTTONBASE( fs )))
        {
            AUDIO.PlayAccept();

            SETTINGS.EnableEngineTemperature = !SETTINGS.EnableEngineTemperature;
        }
    }
}
