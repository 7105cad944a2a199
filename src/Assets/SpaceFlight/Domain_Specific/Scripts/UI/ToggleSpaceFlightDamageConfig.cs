/*
 * Draws an up/down button at bottom-grid column 0, row 1 that steps
 * SpaceFlightDamageConfig.ControllingDatasack.iValue between bounds 0 and
 * SpaceFlightDamageConfig.Count.
 */
using System;
using UnityEngine;

public class ToggleSpaceFlightDamageConfig : MonoBehaviour
{
    public ToggleSpaceFlightDamageConfig()
    {
    }

    void OnGUI()
    {
        int fs = 8;
        if (MR.LS) fs = 10;
        Rect r = ToggleRects.BOTTOM_BUTTONS(0, 1);

        GUI.color = LevelChooser1.ButtonBaseColor;
        // The caption reads DSM.SpaceFlightDamageConfigSetting, shown plus one, and its config
        // description.
        string damageConfig = string.Format("DAMAGE {0}:\n{1}", DSM.SpaceFlightDamageConfigSetting.iValue + 1, SpaceFlightDamageConfig.GetAvailableDamageConfigs(DSM.SpaceFlightDamageConfigSetting.iValue).Description);
        int damageIndex = SpaceFlightDamageConfig.ControllingDatasack.iValue;

        if (STATE.GUIButtonUpDown(r, damageConfig, fs, ref damageIndex, 0, SpaceFlightDamageConfig.Count))
        {
            AUDIO.PlayAccept();
            SpaceFlightDamageConfig.ControllingDatasack.iValue = damageIndex;
        }
    }
}
