/*
 * Options screen drawn with immediate-mode GUI on a two-column, five-row grid of slots from SR,
 * some of them split into left and right halves by SRL and SRR. Buttons either toggle DSM and
 * SETTINGS values in place or leave through the DoGoto helpers, which destroy this component
 * before changing scene so it stops drawing. Escape and Return both go back to the jetpack
 * new-game scene; S, F and K mirror the stats, future preview and skin buttons.
 */
using UnityEngine;

public class options : MonoBehaviour
{
    /// <summary>
    /// The share of a slot's width that each half-button takes; 0.47 on each side leaves a 6% gap
    /// in the middle.
    /// </summary>
    const float fraction = 0.47f;

    void Start()
    {
        Escape esc = gameObject.AddComponent<Escape>();
        esc.NeedConfirmation = false;
        esc.OnEscape = () =>
        {
            Destroy(this);
            STATE.GotoScene(mainmenu.s_JetpackNewgame);
        };

        gameObject.AddComponent<BuildDate>();
        FENVOLIXLogoEtc.Create();
        gameObject.AddComponent<HideMeOnPauseOverlay>();
    }

    /// <summary>
    /// Maps slot n to a rectangle, filling the left column top to bottom before the right one.
    /// Negative n counts back from the last slot: -1 becomes 9, giving ax 1 and ay 4, the
    /// bottom-right slot, and -2 is the slot above it. For n = 3, ax 0 and ay 3 give x 0.1 and y
    /// 0.62.
    /// </summary>
    Rect SR(int n)
    {
        int nax = 2;

        int nay = 5;

        if (n < 0)
        {
            n = nax * nay + n;
        }

        int ax = n / nay;
        int ay = n % nay;


        return MR.SR(0.1f + 0.4f * ax, 0.2f + 0.14f * ay, 0.35f, 0.11f);
    }

    Rect SRL(int n)
    {
        Rect r = SR(n);

        r.width *= fraction;

        return r;
    }

    Rect SRR(int n)
    {
        Rect r = SR(n);

        // Moves the right half so its right edge lines up with the slot's: x plus 53% of the
        // width, then the width is cut to 47%.
        r.x += r.width * ( 1.0f - fraction) ;

        r.width *= fraction;

        return r;
    }

    void DoGotoPlay()
    {
        Destroy(this);
        STATE.GotoScene(mainmenu.s_JetpackNewgame);
    }

    void DoGotoStats()
    {
        Destroy(this);
        STATE.GotoScene(mainmenu.s_Stats);
    }

    void DoGotoTest()
    {
        Destroy(this);
        STATE.GotoScene(mainmenu.s_FuturePreviewMenu);
    }

    void DoFTUEReset()
    {
        Destroy(this);
        // Resets the first-time experience; no scene change is made here.
        ftue.ForceFTUERestart();
    }

    void DoToggleSkin()
    {
        SETTINGS.playerShipType++;
    }

    void DoGotoCredits()
    {
        Destroy(this);
        STATE.GotoScene(mainmenu.s_Credits);
    }

    void DoShowPauseMenu()
    {
        // The overlay is destroyed by the done button's callback, which captures po.
        PauseOverlay po = PauseOverlay.Create(false);

        EscapeDoneButtonOnly.Create(
            () =>
            {
                Destroy(po.gameObject);
            }
            );
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.S))
        {
            DoGotoStats();
        }

        if (Input.GetKeyDown(KeyCode.F))
        {
            DoGotoTest();
        }

        if (Input.GetKeyDown(KeyCode.K))
        {
            DoToggleSkin();
        }
        
        if (Input.GetKeyDown(KeyCode.Return))
        {
            DoGotoPlay();
        }
    }

   void OnGUI()
   {
        Rect r = MR.SR(0.3f, 0.05f, 0.4f, 0.1f);

        int ntitle = 20;
        int nButton = 16;
        int fBig = 13;

        // Without MR.LS, the button fonts drop from 16 to 10 and from 13 to 8.
        if (MR.LS)
        {
            // OK
        }
        else
        {
            nButton = 10;
            fBig = 8;
        }


       GUI.Label(r, "OPTIONS", OurStyles.LABELCJ(ntitle));

       int n = 0;

       r = SR(n++);

       if (GUI.Button(r, "STATISTICS", OurStyles.BUTTONBASE(nButton)))
       {
           DoGotoStats();
       }

       r = SR(n++);

       // Shows the skin number as 1-based over MaxPlayerShipTypes, with its description looked up
       // by the same unshifted index.
       if (GUI.Button(r, string.Format("Player Skin Type:{0}/{1}\n({2})", SETTINGS.playerShipType + 1, SETTINGS.MaxPlayerShipTypes, PlayerType1GeometryFactory.GeometryFuncDescriptions[SETTINGS.playerShipType]), OurStyles.BUTTONBASE(fBig)))
       {
           DoToggleSkin();
       }

       // Slot 2 is shared by two half-width buttons, so n is advanced by hand afterwards.
       r = SRL(n);

       if (GUI.Button(r, "FUTURE PREVIEW", OurStyles.BUTTONBASE(nButton)))
       {
           DoGotoTest();
       }

       r = SRR(n);

       if (GUI.Button(r, "INTRO RESET", OurStyles.BUTTONBASE(nButton)))
       {
           DoFTUEReset();
       }

       n++;

       r = SR(n++);

       if (GUI.Button(r, "ADJUST IN-GAME\nPAUSE CONTROLS", OurStyles.BUTTONBASE(nButton)))
       {
           DoShowPauseMenu();
       }



       if (DSM.SettingEnablePreviewLevels.bValue)
       {
           // This row exists only when preview levels are enabled, so every later row shifts down
           // by one when the setting is on.
           r = SR(n++);


           if (GUI.Button(r, "APPROACH CAMERA:\n" + SETTINGS.CurrentApproachCameraMode, OurStyles.BUTTONBASE(nButton)))
           {
               SETTINGS.CurrentApproachCameraMode++;
           }
       }

       // iValue 0, 1 and 2 cast to LightShadows None, Hard and Soft; the button cycles through
       // them and wraps back to 0 on reaching 3.
       LightShadows shadows = (LightShadows) DSM.SettingsEnableShadows.iValue;

       r = SRL(n);

       GUI.color = DSM.SettingsEnableShadows.bValue ? LevelChooser1.ButtonActiveColor : LevelChooser1.ButtonOffColor;

       if (GUI.Button(r, "SHDWS:\n" + shadows.ToString().ToUpper(), OurStyles.BUTTONBASE(nButton)))
       {
           DSM.SettingsEnableShadows.iValue++;

           if (DSM.SettingsEnableShadows.iValue >= 3)
           {
               DSM.SettingsEnableShadows.iValue = 0;
           }
       }

       GUI.color = Color.white;

       if (DSM.SettingEnablePreviewLevels.bValue)
       {
           r = SRR(n);

           GUI.color = DSM.SettingsEnableFaceting.bValue ? LevelChooser1.ButtonActiveColor : LevelChooser1.ButtonOffColor;

           if (GUI.Button(r, "FACET EARTH", OurStyles.BUTTONBASE(nButton)))
           {
               DSM.SettingsEnableFaceting.bValue ^= true;
           }
       }

       GUI.color = Color.white;



       n++;

       r = SRL(n);

       GUI.color = DSM.SettingEnableCameraShakingFromPower.bValue ? LevelChooser1.ButtonActiveColor : LevelChooser1.ButtonOffColor;

       if (GUI.Button(r, "POWER SHAKE", OurStyles.BUTTONBASE(nButton)))
       {
           DSM.SettingEnableCameraShakingFromPower.bValue ^= true;
       }

       GUI.color = Color.white;

       r = SRR(n);

       GUI.color = DSM.SettingsEnableStreaking.bValue ? LevelChooser1.ButtonActiveColor : LevelChooser1.ButtonOffColor;

       if (GUI.Button(r, "PARTICLE STREAKS", OurStyles.BUTTONBASE(nButton)))
       {
           DSM.SettingsEnableStreaking.bValue ^= true;
       }

       GUI.color = Color.white;





       n++;

       r = SRR(n);
       ToggleDarkNightMode.OnGUIShared(r);

       GUI.color = Color.white;



       n++;



       // These are the last two slots of the right column, counted from the end so they stay in
       // place however many rows sit above them.
       r = SR(-2);

       // An empty-text button with the label drawn over it, so the label can take its own color.
       if (GUI.Button(r, string.Empty, OurStyles.BUTTONBASE(nButton)))
       {
           DoGotoCredits();
       }

       GUI.color = new Color(0.5f, 1, 1);

       GUI.Label(r, "CREDITS", OurStyles.LABELCJ(nButton));

       GUI.matrix = Matrix4x4.identity;
       GUI.color = Color.white;



       r = SR(-1);

        if (GUI.Button(r, string.Empty, OurStyles.BUTTONBASE(nButton)))
        {
            DoGotoPlay();
        }

        UIEffects.Wiggle(r);

        GUI.Label(r, "PLAY", OurStyles.LABELCJ(ntitle));

        GUI.matrix = Matrix4x4.identity;

   }
}
