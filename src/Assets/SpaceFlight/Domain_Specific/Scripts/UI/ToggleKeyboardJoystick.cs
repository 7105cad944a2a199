/*
 * Switches DSM.SettingsJamKeyboardVsJoystick with the J or K key or a small square button, and
 * toggles DSM.SettingsEnableThumbOverlayRig with T. The two flags are kept apart: turning keyboard
 * mode on clears the overlay, and pressing T clears keyboard mode. The button reads K while
 * keyboard mode is on and J otherwise, with "(t)" appended while the overlay is on.
 */
using UnityEngine;

public class ToggleKeyboardJoystick : MonoBehaviour
{
    public ToggleKeyboardJoystick()
    {
    }

    public static ToggleKeyboardJoystick Attach(GameObject go)
    {
        ToggleKeyboardJoystick tkj = go.AddComponent<ToggleKeyboardJoystick>();
        return tkj;
    }

    void EnforceNoThumbOverlayRigOnKeyboard()
    {
        // Only turning keyboard mode on affects the overlay; turning it off leaves the overlay
        // flag as it was.
        if(DSM.SettingsJamKeyboardVsJoystick.bValue)
            DSM.SettingsEnableThumbOverlayRig.bValue = false;

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.J) || Input.GetKeyDown(KeyCode.K))
        {
            DSM.SettingsJamKeyboardVsJoystick.bValue = !DSM.SettingsJamKeyboardVsJoystick.bValue;
            EnforceNoThumbOverlayRigOnKeyboard();
        }
        if( Input.GetKeyDown(KeyCode.T ) )
        {
            DSM.SettingsEnableThumbOverlayRig.bValue = !DSM.SettingsEnableThumbOverlayRig.bValue;
            // T clears keyboard mode whether it turns the overlay on or off.
            DSM.SettingsJamKeyboardVsJoystick.bValue = false;
        }
    }

    void OnGUI()
    {
        Rect r = MR.SR(0.13f, 0.01f, 0, 0);
        // The zero size from MR.SR is replaced by a square whose side is 10% of MR.MINAXIS.
        r.height = r.width = MR.MINAXIS * 0.1f;

        int fs = 20;

        GUI.color = LevelChooser1.ButtonBaseColor;
        if (GUI.Button(r, (DSM.SettingsJamKeyboardVsJoystick.bValue ? "K" : "J") +( DSM.SettingsEnableThumbOverlayRig.bValue?"(t)":string.Empty), OurStyles.BUTTONBASE(fs)))
        {
            AUDIO.PlayAccept();
            DSM.SettingsJamKeyboardVsJoystick.bValue = !DSM.SettingsJamKeyboardVsJoystick.bValue;
            EnforceNoThumbOverlayRigOnKeyboard();
        }
    }
}
