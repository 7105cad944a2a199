/*
 * Draws an up/down button at bottom-grid column 2, row 0 that steps SETTINGS.FreestyleDifficulty
 * between bounds 0 and MAX_GAME1_DIFFICULTIES.
 */
using UnityEngine;

public class ToggleGame1Difficulty : MonoBehaviour
{
    public ToggleGame1Difficulty()
    {
    }

    void OnGUI()
    {
        int fs = 8;
        if (MR.LS) fs = 10;
        Rect r = ToggleRects.BOTTOM_BUTTONS(2, 0);

        GUI.color = LevelChooser1.ButtonBaseColor;
        // The caption shows the index plus one, so index 0 reads "DYNAMICS 1".
        string difficulty = string.Format("DYNAMICS {0}:\n{1}", SETTINGS.FreestyleDifficulty + 1, SETTINGS.FreestyleDifficultyDescription(SETTINGS.FreestyleDifficulty));
        int difficultyIndex = SETTINGS.FreestyleDifficulty;

        if (STATE.GUIButtonUpDown(r, difficulty, fs, ref difficultyIndex, 0, SETTINGS.MAX_GAME1_DIFFICULTIES))
        {
            AUDIO.PlayAccept();
            SETTINGS.FreestyleDifficulty = difficultyIndex;
        }
    }
}
