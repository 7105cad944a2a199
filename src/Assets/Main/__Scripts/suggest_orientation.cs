/*
 * Routes to a scene through an optional screen that suggests rotating the device. GotoScene stores
 * the target scene and wanted orientation, then goes straight there if the screen already matches
 * or the suggestion was shown before. Otherwise it loads the suggestion scene, whose Update keeps
 * polling until the device is turned, Return or PLAY is pressed, or Escape is hit. DoProceed is
 * the exit for every path.
 */
using UnityEngine;

public class suggest_orientation : MonoBehaviour
{
    /// <summary>
    /// Static, so once any proceed happens the suggestion is skipped for the rest of the run.
    /// </summary>
    static bool AskedOnce;

    static bool CheckCorrectOrientation()
    {
        if (AskedOnce)
        {
            DoProceed();
            return true;
        }

        // Strictly wider than tall, so a square screen counts as portrait.
        bool bIsLandscape = Screen.width > Screen.height;

        if (bIsLandscape == b_wantLandscape)
        {
            DoProceed();
            return true;
        }

        return false;
    }

    static string s_destinationScene;
    static bool b_wantLandscape;

    public Texture2D t2dLandscape;
    public Texture2D t2dPortrait;
    public Texture2D t2dArrow;

    public static void GotoScene(string destinationScene, bool wantLandscape)
    {
        s_destinationScene = destinationScene;
        b_wantLandscape = wantLandscape;

        if (! CheckCorrectOrientation())
        {
            STATE.GotoScene(mainmenu.s_SuggestOrientation);
        }
    }

    static string s_Orientation
    {
        get
        {
            return b_wantLandscape ? "Landscape" : "Portrait";
        }
    }

    static bool Leaving;

    static void DoProceed()
    {
        // Stops OnGUI drawing while the scene changes; Start clears it again when the suggestion
        // scene loads.
        Leaving = true;

        AskedOnce = true;
        STATE.GotoScene(s_destinationScene);
    }

    void Awake()
    {
        // The textures come from Resources, replacing any that were set in the inspector.
        t2dLandscape = Resources.Load<Texture2D>("suggest_orientation/landscape");
        t2dPortrait = Resources.Load<Texture2D>("suggest_orientation/portrait");
        t2dArrow = Resources.Load<Texture2D>("suggest_orientation/arrow");
    }

	// Use this for initialization
	void Start ()
    {
        Leaving = false;

        Escape esc = gameObject.AddComponent<Escape>();
        esc.NeedConfirmation = false;
        esc.OnEscape = DoProceed;
    }
	
	// Update is called once per frame
	void Update ()
    {
        CheckCorrectOrientation();

        if (Input.GetKeyDown(KeyCode.Return))
        {
            DoProceed();
        }
    }

    Texture2D t2dFrom
    {
        get
        {
            return b_wantLandscape ? t2dPortrait : t2dLandscape;
        }
    }

    Texture2D t2dTo
    {
        get
        {
            return b_wantLandscape ? t2dLandscape : t2dPortrait;
        }
    }

    void OnGUI()
    {
        if (Leaving)
        {
            return;
        }

        Rect r = MR.SR(0.10f, 0.10f, 0.80f, 0.25f);
        int nButton = 14;
        int nBig = 24;

        GUI.Label(r, "This game is better when played in the\n" + s_Orientation + " orientation, but it is up to you!", OurStyles.LABELCJ(nButton));

        float fbase = MR.MINAXIS * 0.3f;

        float fImage = fbase * 0.6f;

        // The arrow is a centered square of side fbase; the from and to images reuse that square
        // shifted 0.6 fbase left and right, for example 180 pixels each way when fbase is 300.
        r = new Rect((Screen.width - fbase) / 2, (Screen.height - fbase) / 2, fbase, fbase);

        GUI.DrawTexture(r, t2dArrow);

        r.x -= fImage;
        GUI.DrawTexture(r, t2dFrom);

        r.x += fImage * 2;

        UIEffects.Wiggle(r);
        GUI.DrawTexture(r, t2dTo);

        GUI.matrix = Matrix4x4.identity;

        r = MR.SR(0.59f, 0.79f, 0.37f, 0.17f);

        if (GUI.Button(r, "PLAY THIS WAY!", OurStyles.BUTTONBASE(nBig)))
        {
            DoProceed();
        }
    }
}
