/*
 * Toggles DSM.Settings.DarkNightMode with a button drawn red while the mode is on and white while
 * it is off. The drawing lives in the static OnGUIShared so that callers can place the same button
 * in any rect; this component's OnGUI uses bottom-grid column 4, row 1. When MR.LS is true the
 * longer caption is used with the smaller font size, 10 against 13.
 */
using UnityEngine;

public class ToggleDarkNightMode : MonoBehaviour
{
    public static ToggleDarkNightMode Attach(GameObject go)
    {
        var me = go.AddComponent<ToggleDarkNightMode>();
        return me;
    }

    static string text
    {
        get
        {
            if (MR.LS)
                return "ENABLE DARK\nNIGHT MODE";
            return "DARK\nNIGHT";
        }
    }

    static int fs
    {
        get
        {
            if (MR.LS)
                return 10;
            return 13;
        }
    }

    public static void OnGUIShared(Rect r)
    {
        GUI.color = Color.white;
        if (DSM.Settings.DarkNightMode.bValue)
            GUI.color = Color.red;
        if (GUI.Button(r, text, OurStyles.BUTTONBASE(fs)))
        {
            AUDIO.PlayAccept();
            DSM.Settings.DarkNightMode.bValue = !DSM.Settings.DarkNightMode.bValue;
        }
    }

    void OnGUI()
    {
        GUI.depth = -10;
        Rect r = ToggleRects.BOTTOM_BUTTONS(4, 1);
        OnGUIShared(r);
    }
}
