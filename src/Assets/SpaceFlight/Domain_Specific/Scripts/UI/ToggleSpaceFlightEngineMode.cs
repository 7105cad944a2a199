using UnityEngine;

public class ToggleSpaceFlightEngineMode : MonoBehaviour
{
    public ToggleSpaceFlightEngineMode()
    {
    }

    public static ToggleSpaceFlightEngineMode Attach(GameObject go)
    {
        ToggleSpaceFlightEngineMode tsfem = go.AddComponent<ToggleSpaceFlightEngineMode>();
        return tsfem;
    }

    void OnGUI()
    {
        int fs = 8;
        if (MR.LS) fs = 10;
        Rect r = ToggleRects.BOTTOM_BUTTONS(3, 0);

        GUI.color = LevelChooser1.ButtonBaseColor;
        if (GUI.Button(r, "ENGINE MODE:\n" + SpaceFlightEngineMode.Current.Description, OurStyles.BUTTONBASE(fs)))
        {
            AUDIO.PlayAccept();
            SpaceFlightEngineMode.AdjustEngineModeUp();
        }
    }
}
