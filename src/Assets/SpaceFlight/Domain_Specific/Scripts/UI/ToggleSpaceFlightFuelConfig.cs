using UnityEngine;

public class ToggleSpaceFlightFuelConfig : MonoBehaviour
{
    public ToggleSpaceFlightFuelConfig()
    {
    }

    void OnGUI()
    {
        int fs = 8;
        if (MR.LS) fs = 10;
        Rect r = ToggleRects.BOTTOM_BUTTONS(2, 1);

        GUI.color = LevelChooser1.ButtonBaseColor;
        if (GUI.Button(r, "FUEL: " + SpaceFlightFuelConfig.Current.GetFullDescription(), OurStyles.BUTTONBASE(fs)))
        {
            AUDIO.PlayAccept();
            SpaceFlightFuelConfig.AdjustFuelConfigUp();
        }
    }
}
