/*
 * Shows the title menu: a title label plus PLAY and OPTIONS buttons built from possiblePairs, with
 * keyboard shortcuts mirroring the buttons. Both the buttons and the keys go through GotoPair,
 * which maps a pair index to the scene name stored just after its label. Holding Tab plays a
 * capture-start sound, kept in osLanding, until Tab is released; Escape quits.
 */
using UnityEngine;

public class mainmenu : MonoBehaviour
{
    onesound osLanding;

    public const string s_FTUE = "ftue";

    public const string s_TopLevelMenu = "jetpack_newgame";
    public const string s_MainMenu = "mainmenu";
    public const string s_MainMenu_Attract_1 = "mainmenu_attract_1";
    public const string s_JetpackNewgame = "jetpack_newgame";
    public const string s_JetpackGameIntro = "jetpack_gameintro";
    public const string s_JetpackPlaying = "jetpack_playing";
    public const string s_SuggestOrientation = "suggest_orientation";
    public const string s_Results = "results";
    public const string s_Options = "options";
    public const string s_Credits = "credits";
    public const string s_Stats = "stats";
    public const string s_FuturePreviewMenu = "futurepreviewmenu";
    public const string s_JumpJetPlaying = "playing_jumpjet";
    public const string s_FPJetPlaying = "fpjet_playing";
    public const string s_FourCorners = "fourcorners_newgame";
    public const string s_ImpulseJetpack = "playing_impulsejetpack";
    public const string s_SpaceFlightNewGame = "SpaceFlightNewGame";
    public const string s_SpaceFlightPlaying = "SpaceFlightTest1";

    /// <summary>
    /// A flat list of label/scene pairs: even indexes hold the text and odd indexes the scene. Pair
    /// 0 is the title and is drawn only as a label.
    /// </summary>
    string[] possiblePairs = new string[] {
               "JETPACK OBVOVIO!",
    null,
               "PLAY",
    "jetpack_newgame",
               "OPTIONS",
    "options",
    };

    void GotoPair(int n)
    {
        // Pair n's scene sits at index 2n+1; for example, GotoPair(2) reads index 5, "options".
        STATE.GotoScene(possiblePairs[n * 2 + 1]);
    }

    // Use this for initialization
    void Start()
    {
        FENVOLIXLogoEtc.Create();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            osLanding = AUDIO.PlayCaptureStart();
        }

        if (Input.GetKeyUp(KeyCode.Tab))
        {
            AUDIO.Stop(osLanding);
        }

        if (Input.GetKeyDown(KeyCode.Return))
        {
            GotoPair(1);
        }

        if (Input.GetKeyDown(KeyCode.O))
        {
            GotoPair(2);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

   void OnGUI()
    {
        Rect rTitle = new Rect(Screen.width * 0.2f, 0, Screen.width * 0.6f, Screen.height * 0.12f);
        int nTitle = 20;

        int nButtons = 20;

        for (int i = 0; i < possiblePairs.Length; i+=2)
        {
            // i/2 is integer division, so each pair gets its own row 0.18 apart: the title at
            // 0.15, PLAY at 0.33 and OPTIONS at 0.51.
            rTitle = MR.SR(0.3f, 0.15f + i/2 * 0.18f, 0.4f, 0.1f);

            if (i == 0)
            {
                GUI.Label(rTitle, possiblePairs[i], OurStyles.LABELCJ(nTitle));
            }
            else
            {
                // The button is drawn with empty text and the label is drawn on top of it, so that
                // only the label is wiggled for PLAY (i == 2).
                if (GUI.Button(rTitle, string.Empty, OurStyles.BUTTONBASE(nButtons)))
                {
                    GotoPair(i / 2);
                }

                if (i == 2)
                {
                    UIEffects.Wiggle(rTitle);
                }

                GUI.Label(rTitle, possiblePairs[i], OurStyles.LABELCJ(nButtons));

                // Resets the GUI matrix so that any transform Wiggle applied does not carry into
                // the next row.
                GUI.matrix = Matrix4x4.identity;

            }
        }
    }
}
