/*
 * Results screen: Start summarizes the finished game into ResultsCollection, and OnGUI lists its
 * entries and then, after one second, offers NEXT, STATS and REPLAY buttons, with the R, S and
 * Return keys doing the same. Replay goes through PureReplay, which prefers the
 * OverrideReplayButton action over reloading the previous playable. In the space flight tutorial
 * case, only REPLAY and a NEXT that returns to the menu are offered.
 */
using UnityEngine;

public class results : MonoBehaviour
{
   /// <summary>
   /// When false, NEXT is hidden and DoNext replays instead of advancing the queue.
   /// </summary>
   public static bool EnableNextButton;
   public static System.Action OverrideReplayButton;
    
    // Use this for initialization
	void Start ()
    {
        // A playable flagged to skip results is cleared and sent straight to the menu.
        if (Game1.PreviousGame1Playable != null && Game1.PreviousGame1Playable.SkipGameResults)
        {
            Game1.PreviousGame1Playable = null;
            DoMenu();
        }

        Escape esc = gameObject.AddComponent<Escape>();

        esc.NeedConfirmation = false;
        esc.OnEscape = () =>
        {
            DoMenu();
        };
             

        ResultsCollection.SummarizeOutcome();
	}

    void DoMenu()
    {
        Destroy(this);
        STATE.GotoScene(mainmenu.s_TopLevelMenu);
    }

    void DoStats()
    {
        Destroy(this);
        // Makes the stats screen's exit replay this game instead of going to the top menu.
        stats.OnMenu = () =>
        {
            PureReplay();
        };
        STATE.GotoScene(mainmenu.s_Stats);
    }

    void PureReplay()
    {
        // An override, when set, replaces the reload entirely.
        if (OverrideReplayButton != null)
        {
            OverrideReplayButton();
            return;
        }

        Game1.ReloadPreviousPlayableAndRestartGame();
    }

    void DoReplay()
    {
        Destroy(this);
        PureReplay();
    }

    void DoNext()
    {
        if (EnableNextButton)
        {
            // Goes to the game intro when another playable was started from the queue; an empty
            // queue falls back to the menu.
            if (Game1Playable.StartNextPlayableInQueue())
            {
                Destroy(this);
                STATE.GotoScene(mainmenu.s_JetpackGameIntro);
            }
            else
            {
                DoMenu();
            }
        }
        else
        {
            DoReplay();
        }
    }

    // Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            DoReplay();
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            DoStats();
        }

        if (Input.GetKeyDown(KeyCode.Return))
        {
            if (HighLevelGameModeUtility.IsSpaceFlight() && DSM.GameWasStartedInTutorialMode.bValue)
            {
                DoMenu();
            }
            else
            {
                DoNext();
            }
        }

    }


    void OnGUI()
    {
        int nResult = 16;
        int nResultBig = 20;

        MR.VerticalTop = 0.04f;
        MR.VerticalHeight = 0.75f;
        // The row count is set to the entry count before drawing, so each index i maps to its own
        // row.
        MR.VerticalDivisions = ResultsCollection.Count;

        for (int i = 0; i < ResultsCollection.Count; i++)
        {
            ResultsEntry e = ResultsCollection.ResultsList[i];

            // One text is centered and two are split left and right; entries with any other count
            // are not drawn.
            if (e.Texts.Length == 1)
            {
                MR.DisplayCenter(i, e.Texts[0], e.Colors[0], nResult);
            }

            if (e.Texts.Length == 2)
            {
                MR.DisplayLR(i, e.Texts[0], e.Colors[0], e.Texts[1], e.Colors[1], nResult, nResultBig);
            }
        }

        GUI.color = Color.white;


        // The buttons wait until one second after the scene loads.
        if (Time.timeSinceLevelLoad > 1)
        {
            float by = 0.82f;
            float bth = 0.14f;

            int nButton = nResult;

            // Three 0.25-wide button slots at x 0.10, 0.375 and 0.70, along a row at 0.82.
            Rect r0 = MR.SR(0.10f, by, 0.25f, bth);
            Rect r1 = MR.SR(0.375f, by, 0.25f, bth);
            Rect r2 = MR.SR(0.70f, by, 0.25f, bth);

            if (HighLevelGameModeUtility.IsSpaceFlight() && DSM.GameWasStartedInTutorialMode.bValue)
            {
                // Special case: tutorial results only offer a replay, and NEXT returns to the menu
                if (GUI.Button(r1, "REPLAY", OurStyles.BUTTONBASE(nButton)))
                {
                    DoReplay();
                }

                GUI.color = Color.green;

                if (GUI.Button(r2, string.Empty, OurStyles.BUTTONBASE(nButton)))
                {
                    DoMenu();
                }

                GUI.matrix = Matrix4x4.identity;

                UIEffects.Wiggle(r2);

                GUI.Label(r2, "NEXT", OurStyles.LABELCJ(nButton));

                GUI.matrix = Matrix4x4.identity;
            }
            else
            {
                // NEXT... appears only when EnableNextButton is set; otherwise the left slot stays
                // empty.
                if (EnableNextButton)
                {
                    if (GUI.Button(r0, "NEXT...", OurStyles.BUTTONBASE(nButton)))
                    {
                        DoNext();
                    }
                }

                if (GUI.Button(r1, "STATS", OurStyles.BUTTONBASE(nButton)))
                {
                    DoStats();
                }

                GUI.color = Color.green;

                if (GUI.Button(r2, string.Empty, OurStyles.BUTTONBASE(nButton)))
                {
                    DoReplay();
                }

                GUI.matrix = Matrix4x4.identity;

                UIEffects.Wiggle(r2);

                GUI.Label(r2, "REPLAY", OurStyles.LABELCJ(nButton));

                GUI.matrix = Matrix4x4.identity;
            }
        }
    }
}
