/*
 * Draws the control-law filter controls in slot 2 of the center-bottom stack. While
 * DSM.Settings.ControlFiltersVisible is false, only a taller reveal button is drawn, and tapping
 * it sets the flag so that the next GUI pass draws the full row. The full row has three square
 * buttons, for power, cyclic and yaw. Each takes its color and graphic from its integer setting,
 * and a click plays the accept sound and calls the matching ControlLawFunctions increment. A
 * two-line caption sits just above each button.
 */
using UnityEngine;

public class ToggleAllControlLawFunctions : MonoBehaviour
{
    const int location = 2;

    public ToggleAllControlLawFunctions()
    {
    }

    /// <summary>
    /// Returns the n-th of three squares laid across r, each as wide as r is tall, with the outer
    /// two flush to r's edges. For example, with width 300 and height 60, spacing = 60 + (300 -
    /// 180) / 2 = 120, so the squares start at x+0, x+120 and x+240, and the last ends at x+300.
    /// </summary>
    Rect SubRectTriplet (Rect r, int n)
    {
        Rect rr = r;
        float spacing = (r.height + (r.width  - r.height*3.0f)/2.0f);
        rr.width = r.height;
        rr.x += spacing * n;
        return rr;
    }

    /// <summary>
    /// Rect is a value type, so halving and shifting r here leaves the caller's rect unchanged; the
    /// label fills a strip half the button's height directly above its top edge.
    /// </summary>
    void LiftAndDraw(Rect r, string text)
    {
        r.height /= 2.0f;
        r.y -= r.height;
        GUI.color = LevelChooser1.ButtonBaseColor;
        GUI.Label( r, text, OurStyles.LABELCJ( 9 ));
    }

    void OnGUI()
    {
        GUI.depth = -10;

        int fs = MR.LS ? 14 : 10;

        Rect r = ToggleRects.CENTER_BOTTOM_STACK(location);

        if (!DSM.Settings.ControlFiltersVisible.bValue)
        {
            GUI.color = new Color(0.4f, 0.4f, 0.4f);

            // Grows the rect to 1.5 times its height by extending it upward, so the bottom edge
            // stays where it was.
            r.y -= r.height * 0.5f;
            r.height *= 1.5f;
            
            if (GUI.Button(r, "TAP TO ADJUST ADVANCED\nCONTROL LAW FILTERS", OurStyles.BUTTONBASE(MR.LS ? 12 : 8)))
            {
                DSM.Settings.ControlFiltersVisible.bValue = true;
            }
            // Returning here keeps the filter row from drawing in the same pass as the reveal
            // button.
            return;
        }

        Rect resusedRect = r;
        // When MR.LS is false, the row is widened by 60% and shifted left by half the extra, so it
        // stays centered on the slot.
        float space = MR.LS ? 0 : r.width * 0.6f;
        r.width += space;
        r.x -= space / 2;
        resusedRect = SubRectTriplet(r, 0);
        LiftAndDraw(resusedRect, "POWER\nFILTER");
        GUI.color = ControlLawFunctions.GetColor(DSM.Settings.PowerControlFilter.iValue);
        if (GUI.Button(resusedRect, ControlLawFunctions.GetGraphic(DSM.Settings.PowerControlFilter.iValue), OurStyles.BUTTONBASE(fs)))
        {
            AUDIO.PlayAccept();

            ControlLawFunctions.IncrementPowerFunction();
        }

        resusedRect = SubRectTriplet(r, 1);
        LiftAndDraw(resusedRect, "CYCLIC\nFILTER");
        GUI.color = ControlLawFunctions.GetColor(DSM.Settings.CyclicControlFilter.iValue);
        if (GUI.Button(resusedRect, ControlLawFunctions.GetGraphic(DSM.Settings.CyclicControlFilter.iValue), OurStyles.BUTTONBASE(fs)))
        {
            AUDIO.PlayAccept();

            ControlLawFunctions.IncrementCyclicFunction();
        }

        resusedRect = SubRectTriplet(r, 2);
        LiftAndDraw(resusedRect, "YAW\nFILTER");
        GUI.color = ControlLawFunctions.GetColor(DSM.Settings.YawControlFilter.iValue);
        if (GUI.Button(resusedRect, ControlLawFunctions.GetGraphic(DSM.Settings.YawControlFilter.iValue), OurStyles.BUTTONBASE(fs)))
        {
            AUDIO.PlayAccept();

            ControlLawFunctions.IncrementYawFunction();
        }
    }
}
