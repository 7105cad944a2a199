/*
 * Lets the player cycle through the golf club configurations found under Resources "GolfClubs/",
 * using Tab or an on-screen touch button, and reports each choice through a callback. Attach loads
 * the array and wires the callback before Start delivers the first club. OnGUI draws the club name
 * and stores its rect, which the touch button reads for hit testing.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GolfClubSelector : MonoBehaviour
{
    Action SetConfig;
    GolfClubConfiguration[] GolfClubConfigurations;
    int ConfigCycler;
    TouchReleaseButton trbMain;

    public static GolfClubSelector Attach(GameObject go, Action<GolfClubConfiguration> SetConfig)
    {
        var gcs = go.AddComponent<GolfClubSelector>();
        gcs.GolfClubConfigurations = Resources.LoadAll<GolfClubConfiguration>("GolfClubs/");
        gcs.SetConfig = delegate
        {
            SetConfig(gcs.GolfClubConfigurations[gcs.ConfigCycler]);
        };
        

        gcs.trbMain = TouchReleaseButton.Create(gcs.gameObject, delegate { return gcs.r; }, delegate
        {
            gcs.CycleClubChoice();
        });


        return gcs;
    }

    void Start()
    {
        SetConfig();
    }

    /// <summary>
    /// Wraps back to index 0 after the last club. At least one configuration must exist, or
    /// indexing throws.
    /// </summary>
    void CycleClubChoice()
    {
        ConfigCycler++;

        if (ConfigCycler >= GolfClubConfigurations.Length)
        {
            ConfigCycler = 0;
        }
        SetConfig();
    }


    /// <summary>
    /// Written in OnGUI and read by the touch button's rect delegate, so it is an empty rect until
    /// the first OnGUI.
    /// </summary>
    Rect r;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            CycleClubChoice();
        }


        var mts = MicroTouch.GatherMicroTouches();

        trbMain.ProcessTouches(mts);
    }

    void OnGUI()
    {
        r = MR.SR(0.4f, 0.9f, 0.2f, 0.09f);
        GUI.Label(r, string.Format("{0}", GolfClubConfigurations[ConfigCycler].name), OurStyles.BUTTONBASE(18));
    }
}
