/*
 * Draws the control-axis swap control in slot 1 of the center-bottom stack, with a caption above
 * it. In simple mode, one button flips the horizontal and vertical flip settings together. Once
 * those two flags differ, or the static AdvancedSplitControls is already true, OnGUI sets that
 * static to true and draws separate X and Y buttons from then on. Every change calls
 * OrientationChangeSensor.TriggerAll.
 */
using UnityEngine;

public class ToggleControlAxes : MonoBehaviour
{
    const int location = 1;
    /// <summary>
    /// Static, so it is shared by every instance; nothing in this class sets it back to false.
    /// </summary>
    public static bool AdvancedSplitControls = false;

    public ToggleControlAxes()
    {
    }

    void TriggerControlUpdate()
    {
        OrientationChangeSensor.TriggerAll();
    }

    void OnGUI_AdvancedPerAxisControl()
    {
        GUI.depth = -10;
        Rect r = ToggleRects.CENTER_BOTTOM_STACK(location);
        // Each of the two per-axis buttons is half the slot width.
        r.width /= 2.0f;
      

        int fss = 20;

        GUI.color = LevelChooser1.ButtonOffColor;

        if (SETTINGS.FlipHorizontalAxis)
            GUI.color = LevelChooser1.ButtonActiveColor;
        if (GUI.Button(r, "X", OurStyles.BUTTONBASE( fss)))
        {
            AUDIO.PlayAccept();

            SETTINGS.FlipHorizontalAxis = !SETTINGS.FlipHorizontalAxis;

            TriggerControlUpdate();
        }

        // The Y button starts at 1.1 button widths, so the pair spans 1.05 times the original slot
        // width.
        r.x += r.width * 1.1f;

        GUI.color = LevelChooser1.ButtonOffColor;
        if (SETTINGS.FlipVerticalAxis)
            GUI.color = LevelChooser1.ButtonActiveColor;
        if (GUI.Button(r, "Y", OurStyles.BUTTONBASE( fss)))
        {
            AUDIO.PlayAccept();

            SETTINGS.FlipVerticalAxis = !SETTINGS.FlipVerticalAxis;

            TriggerControlUpdate();
        }
    }

    void OnGUI_Simple()
    {
        GUI.depth = -10;
        Rect r = ToggleRects.CENTER_BOTTOM_STACK(location);

        int fss = 18;

        GUI.color = LevelChooser1.ButtonOffColor;
        if (SETTINGS.FlipHorizontalAxis)
            GUI.color = LevelChooser1.ButtonActiveColor;

        string btnText = SETTINGS.FlipHorizontalAxis ? "SOUTHPAW" : "STANDARD";
        if (GUI.Button(r, btnText, OurStyles.BUTTONBASE(fss)))
        {
            AUDIO.PlayAccept();

            // Both flags are flipped together, so they stay equal and OnGUI keeps choosing simple
            // mode.
            SETTINGS.FlipHorizontalAxis = !SETTINGS.FlipHorizontalAxis;
            SETTINGS.FlipVerticalAxis = !SETTINGS.FlipVerticalAxis;

            TriggerControlUpdate();
        }
    }

    void OnGUI_Label()
    {
        int fs = MR.LS ? 14 : 10;
        Rect r = ToggleRects.CENTER_BOTTOM_STACK(location);
        // The caption strip is 40% of the slot height and sits directly above the slot.
        r.height /= 2.5f;
        r.y -= r.height;

        GUI.color = Color.white;
        GUI.Label(r, AdvancedSplitControls ? "COLORED IS SWAPPED" : "CONTROL AXIS SWAP", OurStyles.LABELCJ(fs));

    }

    void OnGUI()
    {
        if (AdvancedSplitControls ||
            SETTINGS.FlipVerticalAxis != SETTINGS.FlipHorizontalAxis)
        {
            AdvancedSplitControls = true;
            OnGUI_AdvancedPerAxisControl();
        }
        else
        {
            OnGUI_Simple();
        }
        OnGUI_Label();



    }
}
