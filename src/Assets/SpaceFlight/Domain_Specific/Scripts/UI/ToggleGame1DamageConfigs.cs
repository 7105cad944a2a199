/*
 * Draws an up/down button at bottom-grid column 0, row 0 that steps SETTINGS.FreestyleDamageConfig
 * between bounds 0 and MAX_FREESTYLE_DAMAGE_CONFIGS. The button is tinted by damage level, and the
 * caption shows the current config's description.
 */
using UnityEngine;

public class ToggleGame1DamageConfigs : MonoBehaviour
{
    public ToggleGame1DamageConfigs()
    {
    }

    void OnGUI()
    {
        // The font is size 8, or 10 when MR.LS is true.
        int fs = 8;
        if (MR.LS) fs = 10;
        Rect r = ToggleRects.BOTTOM_BUTTONS(0, 0);

        GUI.color = LevelChooser1.ButtonOffColor;
        // Index 0, and any value outside 1 to 3, keeps the off color; indices 1, 2 and 3 step
        // through the warning, second-warning and danger colors.
        switch(SETTINGS.FreestyleDamageConfig)
        {
            default:
            case 0: break;
            case 1: GUI.color = LevelChooser1.ButtonWarningColor; break;
            case 2: GUI.color = LevelChooser1.ButtonWarning2Color; break;
            case 3: GUI.color = LevelChooser1.ButtonDangerColor; break;
        }

        string damageConfig = MR.LS ? "DAMAGE" : "DMG:";
        damageConfig +=  "\n" + SETTINGS.CurrentFreestyleDamageConfig.Description;
        int damageConfigIndex = SETTINGS.FreestyleDamageConfig;

        if (STATE.GUIButtonUpDown(r,damageConfig , fs, ref damageConfigIndex, 0, SETTINGS.MAX_FREESTYLE_DAMAGE_CONFIGS))
        {
            AUDIO.PlayAccept();
            SETTINGS.FreestyleDamageConfig = damageConfigIndex;
        }
    }
}
