/*
 * Draws the seven mode tiles and records the player's pick. The pick is stored in PlayerPrefs
 * under one key, so it lasts across scenes and sessions. Continue is a static flag that
 * jetpack_newgame waits on. Keys 1-7 pick by index, Return picks REALITY and O picks OPTIONS.
 */
using UnityEngine;

public class jetpack_newgame_choose_mode : MonoBehaviour {
	public static jetpack_newgame_choose_mode Instance;
	public Texture2DCollection Tiles;
	/// <summary>
	/// The captions are index-aligned with the CHOICE_ constants and with Tiles.Texture2Ds.
	/// </summary>
	string[] TileCaptions = new string[] {
		"PRACTICE", // 0
		"EASY", // 1
		"HARD", // 2
		"REALITY", // 3
		"SPACE", // 4
		"FREESTYLE", // 5
		"OPTIONS"
	};
	Rect[] rects = new Rect[7];

	public const int CHOICE_PRACTICE = 0;
	public const int CHOICE_EASY = 1;
	public const int CHOICE_HARD = 2;
	public const int CHOICE_REALITY = 3;
	public const int CHOICE_SPACE = 4;
	public const int CHOICE_FREESTYLE = 5;
	public const int CHOICE_OPTIONS = 6;
	public const int CHOICE_CREATIVE = CHOICE_FREESTYLE;
	public const int CHOICE_UNKNOWN = -1;
	const int CHOICE_MAXIMUM = 7;
	public static bool Continue;
	const string s_ActivatedChoice = "ActivatedChoice";
	public static bool ShouldReportHighScores()
	{
		switch (Choice) {
		case CHOICE_FREESTYLE:
			return false;
		}
		return true;
	}

	public static int Choice {
		get {
			return PlayerPrefs.GetInt(s_ActivatedChoice, CHOICE_UNKNOWN);
		}
		set {
			PlayerPrefs.SetInt(s_ActivatedChoice, value);
		}
	}
		
	public string GetActiveTileCaption() {
		if (Choice >= 0 && Choice < TileCaptions.Length) {
			return "JETPACK OBVOVIO!" + (MR.LS?" ":"\n") + "(" + TileCaptions[Choice] + ")";
		}
		return string.Empty;
	}

	void Awake() {
		Instance = this;
	}

	static int COLS {
		get {
			if (MR.LS) {
				return 4;
			}
			return 3;
		}
	}
	static int ROWS {
		get {
			if (MR.LS) {
				return 2;
			}
			return 3;
		}
	}
	static int RECT_MAXIMUM {
		get {
			return COLS * ROWS;
		}
	}

	/// <summary>
	/// Places tile n on a grid of COLS columns, centred on half the width, with rows counted up
	/// from the bottom and the grid lifted by a tenth of the height. For example, with three
	/// columns, tile 4 lands at column offset 1-1.5 = -0.5 and row 1-3 = -2, in steps of 1.1 cells.
	/// </summary>
	Rect SCRNRECT(int n) {
		float xxsixth = MR.MINAXIS/3.5f;
		float yysixth = MR.MAXAXIS/4.5f;
		if (!MR.LS) {
			xxsixth = MR.MINAXIS/3.5f;
			yysixth = MR.MAXAXIS/4.5f;
		}
		float cellSize = Mathf.Min(xxsixth, yysixth);
		float mx = 1.1f;
		float num_x = n % COLS;
		float num_y = n / COLS;
		num_x -= COLS * 0.5f;
		num_y -= ROWS;
		var r = new Rect(Screen.width / 2 + mx * cellSize * num_x, Screen.height + mx * num_y * cellSize, cellSize, cellSize);
		r.y -= Screen.height * 0.1f;
		return r;
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Return)) {
			AUDIO.PlayAccept();
			Choice = CHOICE_REALITY;
			Continue = true;
		}
		if (Input.GetKeyDown(KeyCode.O)) {
			AUDIO.PlayAccept();
			Choice = CHOICE_OPTIONS;
			Continue = true;
		}
		for (int n = 0; n < CHOICE_MAXIMUM; ++n) {
			// Alpha1+n maps key 1 to choice 0, so key 7 selects OPTIONS.
			if (Input.GetKeyDown(KeyCode.Alpha1+n)) {
				AUDIO.PlayAccept();
				Choice = n;
				Continue = true;
			}
		}
	}

	void OnGUI() {
		for (int n = 0; n < CHOICE_MAXIMUM; ++n) {
			Rect r = SCRNRECT(n);
			rects[n] = r;
			if (GUI.Button(r, string.Empty, OurStyles.BUTTONBASE(12))) {
				AUDIO.PlayAccept();
				Choice = n;
				Continue = true;
			}
			float x = r.width*0.06f;
			r.x += x;
			r.y += x;
			r.width -= x*2;
			r.height -= x*2;
			GUI.DrawTexture(r, Tiles.Texture2Ds[n]);
			GUI.Label(r, TileCaptions[n], OurStyles.LABELULX(12));
			// The space tile gets a badge one third its size, centred on its bottom-right corner
			// and tilted 20 degrees. Resetting the matrix before and after confines the rotation
			// to the badge.
			if (n == CHOICE_SPACE) {
				Rect badgeness = r;
				badgeness.size /= 3;
				badgeness.center = new Vector2(r.xMax, r.yMax);
				GUI.matrix = Matrix4x4.identity;
				GUIUtility.RotateAroundPivot(-20, badgeness.center);
				GUI.DrawTexture(badgeness, LAZY.t2d_badge_new);
				GUI.matrix = Matrix4x4.identity;
			}
		}
	}
}
