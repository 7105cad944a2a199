/*
 * Draws an up/down button at bottom-grid column 2, row 1 that steps SETTINGS.FreestyleFuelConfig
 * between bounds 0 and SETTINGS.MAXFUELCONFIGS. The caption shows the current config's
 * description.
 */
using UnityEngine;

public class ToggleFuelConfig : MonoBehaviour 
{
    public ToggleFuelConfig()
    {
    }

    void OnGUI()
    {
        Rect r = ToggleRects.BOTTOM_BUTTONS(2, 1);

        GUI.color = LevelChooser1.ButtonBaseColor;
        int currFuelConfig = SETTINGS.FreestyleFuelConfig;
        string FuelDescription = MR.LS ? "FUEL CONFIG" : "FUEL:";

        FuelDescription += "\n" + SETTINGS.CurrentFuelConfig.Description;

        // The index is written back only when GUIButtonUpDown reports a change.
        if (STATE.GUIButtonUpDown(r, FuelDescription, 12, ref currFuelConfig, 0, SETTINGS.MAXFUELCONFIGS))
        {
            AUDIO.PlayAccept();
            SETTINGS.FreestyleFuelConfig = currFuelConfig;
        }
    }
}
