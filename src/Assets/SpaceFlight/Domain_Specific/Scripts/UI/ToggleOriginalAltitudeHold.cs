/*
 * Draws an altitude-hold button at bottom-grid column 4, in the row given to Attach, shown green
 * while SETTINGS.ManuallyConfiguredAltitudeHoldAutomaticMode is true. A click flips that setting,
 * then copies it into SETTINGS.EnableAltitudeHoldAutomaticMode and
 * PlayerType1EngineManager.AltitudeHoldEngaged, so all three agree right after the click.
 */
using UnityEngine;

public class ToggleOriginalAltitudeHold : MonoBehaviour
{
    /// <summary>
    /// Set by Attach; if the component is added any other way, it stays 0.
    /// </summary>
    int row;

    public ToggleOriginalAltitudeHold()
    {
    }

    public static ToggleOriginalAltitudeHold Attach(GameObject go, int row)
    {
        ToggleOriginalAltitudeHold toah = go.AddComponent<ToggleOriginalAltitudeHold>();
        toah.row = row;
        return toah;

    }

    void OnGUI()
    {
        GUI.depth = -10;
        int fs = 15;
        Rect r = ToggleRects.BOTTOM_BUTTONS(4, row);

        GUI.color = LevelChooser1.ButtonOffColor;
        if (SETTINGS.ManuallyConfiguredAltitudeHoldAutomaticMode)
            GUI.color = Color.green;
        if (GUI.Button(r, "ALT. HOLD", OurStyles.BUTTONBASE( fs )))
        {
            AUDIO.PlayAccept();

            SETTINGS.ManuallyConfiguredAltitudeHoldAutomaticMode = !SETTINGS.ManuallyConfiguredAltitudeHoldAutomaticMode;
            // This must follow the flip above so that the copies take the new value.
            SETTINGS.EnableAltitudeHoldAutomaticMode = SETTINGS.ManuallyConfiguredAltitudeHoldAutomaticMode;
            PlayerType1EngineManager.AltitudeHoldEngaged = SETTINGS.EnableAltitudeHoldAutomaticMode;
        }
    }
}
