/*
 * Draws an up/down button at bottom-grid column 3, row 1 that steps
 * SETTINGS.FreestyleGoalCountIndex. The caption shows the resulting goal count,
 * FreeStyleGoalCurrentCount, rather than the index.
 */
using UnityEngine;

public class ToggleGoalCount : MonoBehaviour
{
    public ToggleGoalCount()
    {
    }

    void OnGUI()
    {
        Rect r = ToggleRects.BOTTOM_BUTTONS(3, 1);

        int fs = 10;

        GUI.color = LevelChooser1.ButtonBaseColor;
        int currGoalConfig = SETTINGS.FreestyleGoalCountIndex;

        if (STATE.GUIButtonUpDown(r, string.Format("GOALS:\n{0}", SETTINGS.FreeStyleGoalCurrentCount), fs, ref currGoalConfig, 0, SETTINGS.MAXGOALCOUNTCONFIGS))
        {
            AUDIO.PlayAccept();
            SETTINGS.FreestyleGoalCountIndex = currGoalConfig;
        }
    }
}
