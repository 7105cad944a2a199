/*
 * Draws an up/down button at bottom-grid column 2, row 0 that steps
 * SpaceFlightControlMargin.ControllingDatasack.iValue between bounds 0 and
 * SpaceFlightControlMargin.Count. The accept sound plays on change.
 */
using System;
using UnityEngine;

public class ToggleSpaceFlightControlMargin : MonoBehaviour 
{
    public ToggleSpaceFlightControlMargin()
    {
    }

    public static ToggleSpaceFlightControlMargin Attach(GameObject go)
    {
        ToggleSpaceFlightControlMargin tsfcm = go.AddComponent<ToggleSpaceFlightControlMargin>();
        return tsfcm;

    }

    void OnGUI()
    {
        int fs = 8;
        if (MR.LS) fs = 10;
        Rect r = ToggleRects.BOTTOM_BUTTONS(2, 0);

        GUI.color = LevelChooser1.ButtonBaseColor;
        // The caption is built from DSM.SpaceFlightControlMarginSetting, shown plus one; the value
        // being stepped is read from ControllingDatasack instead.
        string controlMargin = string.Format("CONTROL MARGIN:\n{0}: {1}", DSM.SpaceFlightControlMarginSetting.iValue + 1, SpaceFlightControlMargin.GetAvailableControlMargins(DSM.SpaceFlightControlMarginSetting.iValue).Description);
        int marginIndex = SpaceFlightControlMargin.ControllingDatasack.iValue;

        if (STATE.GUIButtonUpDown(r, controlMargin, fs, ref marginIndex, 0, SpaceFlightControlMargin.Count))
        {
            AUDIO.PlayAccept();
            SpaceFlightControlMargin.ControllingDatasack.iValue = marginIndex;
        }
    }
}
