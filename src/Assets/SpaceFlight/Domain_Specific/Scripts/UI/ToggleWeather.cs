using UnityEngine;

public class ToggleWeather : MonoBehaviour
{
    int row;

    public ToggleWeather()
    {
    }

    public static ToggleWeather Attach(GameObject go, int row)
    {
        ToggleWeather tw = go.AddComponent<ToggleWeather>();
        tw.row = row;
        return tw;
    }

    void OnGUI()
    {
        int fs = 8;
        if (MR.LS) fs = 10;
        Rect r = ToggleRects.BOTTOM_BUTTONS(1, row);
        r.width /= 2.0f;

        GUI.color = SETTINGS.WindStrength == WeatherWindStrength.CALM ? LevelChooser1.ButtonOffColor : LevelChooser1.ButtonWarningColor;
        if (GUI.Button(r, "WIND:\n" + SETTINGS.WindStrength, OurStyles.BUTTONBASE(fs)))
        {
            AUDIO.PlayAccept();
            SETTINGS.WindStrength = (WeatherWindStrength)((int)SETTINGS.WindStrength + 1);
        }

        r.x += r.width;

        GUI.color = SETTINGS.CurrentTurbulenceIndex == 0 ? LevelChooser1.ButtonOffColor : LevelChooser1.ButtonWarningColor;
        if (GUI.Button(r, "TURB:\n" + SETTINGS.CurrentTurbulenceDescription, OurStyles.BUTTONBASE(fs)))
        {
            AUDIO.PlayAccept();
            SETTINGS.CurrentTurbulenceIndex++;
        }
    }
}
