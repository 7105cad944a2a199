/*
 * Statistics screen listing play totals as rows with a label on the left and a value on the right,
 * plus one PLAY button. Leaving through Return or PLAY runs DoMenu, which calls a one-shot OnMenu
 * action if another screen set one and otherwise goes to the top-level menu; Escape goes to
 * options instead.
 */
using UnityEngine;

public class stats : MonoBehaviour
{
   // To override menu!
    public static System.Action OnMenu;

    void DoMenu()
    {
        Destroy(this);
        if (OnMenu != null)
        {
            // OnMenu is copied and cleared before the call so it fires only once; OnDestroy clears
            // it too, since Destroy takes effect later.
            System.Action tmp = OnMenu;
            OnMenu = null;
            tmp();
            return;
        }

        STATE.GotoScene(mainmenu.s_TopLevelMenu);
    }

    void Start()
    {
        Escape esc = gameObject.AddComponent<Escape>();
        esc.NeedConfirmation = false;
        esc.WhereTo = mainmenu.s_Options;
    }

    void OnDestroy()
    {
        OnMenu = null;
    }

    float LEFT
    {
        get
        {
            return (MR.LS) ? 0.2f : 0.1f;
        }
    }

    float WIDTH
    {
        get
        {
            return (MR.LS) ? 0.6f : 0.8f;
        }
    }

    Rect SR(int n)
    {
        // Row n starts at 0.2 and steps by 0.08, with each row 0.07 high, leaving a small gap
        // between rows.
        return MR.SR(LEFT, 0.2f + n * 0.08f, WIDTH, 0.07f);
    }

	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            DoMenu();
        }
	}

    void OnGUI()
    {
        Rect r = MR.SR(0.3f, 0.1f, 0.4f, 0.1f);

        int ntitle = 20;
        int nButton = 16;

        GUI.Label(r, "STATISTICS", OurStyles.LABELCJ(ntitle));

    

        int n = 0;
        r = SR(n++);

        // The label and the value share one rectangle, one left-justified and one right-justified.
        GUI.Label(r, "Total Play Time:", OurStyles.LABELLJ(nButton));
        GUI.Label(r, Statistics.TotalPlayTimeFormatted(), OurStyles.LABELRJ(nButton));

        r = SR(n++);

        GUI.Label(r, "Total Distance Flown:", OurStyles.LABELLJ(nButton));
        GUI.Label(r, Statistics.TotalDistanceFlownFormatted(), OurStyles.LABELRJ(nButton));

        r = SR(n++);

        GUI.Label(r, "Total Bases Captured:", OurStyles.LABELLJ(nButton));
        GUI.Label(r, Statistics.TotalBasesCaptured.ToString(), OurStyles.LABELRJ(nButton));

        // Lifetime landspeed appears only once TotalPlayTime passes 30.
        if (Statistics.TotalPlayTime > 30)
        {
            r = SR(n++);

            GUI.Label(r, "Lifetime Landspeed:", OurStyles.LABELLJ(nButton));
            GUI.Label(r, Statistics.LifetimeLandspeedFormatted(), OurStyles.LABELRJ(nButton));
        }









        r = MR.SR(0.70f, 0.80f, 0.25f, 0.17f);
        GUI.color = LevelChooser1.ButtonActiveColor;

        GUI.matrix = Matrix4x4.identity;
        if (GUI.Button(r, string.Empty, OurStyles.BUTTONBASE(ntitle)))
        {
            DoMenu();
        }

        UIEffects.Wiggle(r);

        GUI.Label(r, "PLAY", OurStyles.LABELCJ(ntitle));

        GUI.matrix = Matrix4x4.identity;
    }
}
