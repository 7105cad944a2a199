/*
 * Draws a button at bottom-grid column 4, row 2 that flips SETTINGS.InvertPitchAxis.
 */
using UnityEngine;

public class TogglePitchAxisInvert : MonoBehaviour
{
    public TogglePitchAxisInvert()
    {
    }

    void OnGUI()
    {
        GUI.depth = -10;
        int fs = 10;
        Rect r = ToggleRects.BOTTOM_BUTTONS(4, 2);

        GUI.color = LevelChooser1.ButtonOffColor;

        // Green is shown while InvertPitchAxis is false and the off color while it is true.
        if(!SETTINGS.InvertPitchAxis)
            GUI.color = Color.green;

        if (GUI.Button(r, "PITCH AXIS\nINVERTED", OurStyles.BUTTONBASE( fs )))
        {
            AUDIO.PlayAccept();

            SETTINGS.InvertPitchAxis = !SETTINGS.InvertPitchAxis;
        }
    }
}
