/*
 * Draws an up/down button in slot 0 of the center-bottom stack that steps
 * SETTINGS.ControlSensitivity, passing bounds 0 and 3 to STATE.GUIButtonUpDown. The accept sound
 * plays on change, and a caption is drawn above the button.
 */
using UnityEngine;

public class ToggleControlSensitivity : MonoBehaviour
{
    const int location = 0;

    public ToggleControlSensitivity()
    {
    }

    void OnGUI()
    {
        GUI.depth = -10;
        int fs = MR.LS ? 14 : 10;

        Rect r = ToggleRects.CENTER_BOTTOM_STACK(location);

        GUI.color = LevelChooser1.ButtonBaseColor;
        string text = SETTINGS.ControlSensitivity.ToString();
        // The enum goes through an int so that it can be passed by ref and cast back after a
        // change.
        int value = (int)SETTINGS.ControlSensitivity;
        if (STATE.GUIButtonUpDown(r, text, fs, ref value, 0, 3))
        {
            AUDIO.PlayAccept();
            SETTINGS.ControlSensitivity = (ControlSensitivity)value;
        }

        r.height /= 2.5f;
        r.y -= r.height;
        GUI.Button(r, "CONTROL SENSITIVITY", OurStyles.LABELCJ(fs));
    }
}
