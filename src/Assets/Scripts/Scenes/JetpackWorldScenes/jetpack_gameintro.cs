/*
 * Shows the mission intro screen: the title, a table of local best times and scores, the
 * playable's intro lines, a weather report and a PLAY button. Start goes straight to
 * jetpack_playing when the pending playable asks to skip the intro; otherwise it sets Escape to
 * return to jetpack_newgame and sorts the table. While scores are reported (not in freestyle),
 * Update looks up the global high score every frame. Once per name, it reports the local best if
 * that beats the global score. Return or the PLAY button proceeds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class jetpack_gameintro : MonoBehaviour {
	GlobalHighScoreEntry ghse;
	/// <summary>
	/// Because this set is static, it outlives scene reloads, so each displayed name is
	/// back-reported at most once per run.
	/// </summary>
	static HashSet<string> DidBackReport = new HashSet<string>();

	void DoProceed() {
		STATE.GotoScene("jetpack_playing", false, false);
	}

	void Start() {
		var playable = Game1.NextGame1Playable;
		if (playable != null && playable.SkipGameIntro) {
			DoProceed();
			// Destroying this component stops its Update and OnGUI from running while the scene
			// changes.
			Destroy(this);
			return;
		}
		var esc = gameObject.AddComponent<Escape>();
		esc.NeedConfirmation = false;
		esc.OnEscape = delegate() {
			Game1.ClearPendingPlayable();
			STATE.GotoScene("jetpack_newgame", false, false);
		};
		Game1.HighScoreTable.SortAccordingToDatasack();
	}

	void UpdateCheckGlobalHighScoreTable() {
		var playable = Game1.NextGame1Playable;
		if (playable == null) {
			return;
		}
		// The query entry carries only the name. The result also drives the global score line in
		// OnGUI.
		ghse = GlobalHighScoreTable.GetGlobalHighScore(new GlobalHighScoreEntry(playable.DisplayedName, 0, 0f, 0, null));
		if (ghse != null && !DidBackReport.Contains(playable.DisplayedName)) {
			float bestTime;
			int bestScore = Game1.HighScoreTable.GetBestScoreAndTime(out bestTime);
			// Only a positive local best that strictly beats the global score is sent; for
			// example, a local 1200 against a global 900 reports 1200 with its best time.
			if (bestScore > 0 && bestScore > ghse.Score) {
				DidBackReport.Add(playable.DisplayedName);
				ghse = new GlobalHighScoreEntry(playable.DisplayedName, bestScore, bestTime, 0, null);
				ghse.Comment = "RetroactivelyReported";
				GlobalHighScoreTable.ReportScore(ghse);
			}
		}
	}

	void Update() {
		if (jetpack_newgame_choose_mode.ShouldReportHighScores()) {
			UpdateCheckGlobalHighScoreTable();
		}
		if (Input.GetKeyDown(KeyCode.Return)) {
			DoProceed();
		}
	}

	/// <summary>
	/// Column count and row height depend on MR.LS. For example, with three columns, column 1 row 2
	/// gets 0.35, 0.3, about 0.283 and 0.05.
	/// </summary>
	Rect rscores(int column, int row) {
		int columns = 2;
		if (MR.LS) {
			columns = 3;
		}
		float rowHeight = 0.04f;
		if (MR.LS) {
			rowHeight = 0.05f;
		}
		return MR.SR(0.05f + column * 0.9f / columns, 0.2f + row * rowHeight, 0.85f / columns, rowHeight);
	}

	Rect rpair(int row) {
		Rect left = rscores(0, row);
		Rect right = rscores(1, row);
		// The first cell is widened to reach the end of the second, giving one line that spans
		// both score columns.
		left.width = right.x + right.width - left.x;
		return left;
	}

	/// <summary>
	/// With MR.LS the third column sits beside the table; otherwise it gets its own block lower
	/// down.
	/// </summary>
	Rect rother(int column, int row) {
		if (MR.LS) {
			return rscores(2, row);
		}
		return MR.SR(0.05f, 0.65f + row * 0.04f, 0.6f, 0.04f);
	}

	void OnGUI() {
		var playable = Game1.NextGame1Playable;
		Rect r = MR.SR(0.3f, 0.05f, 0.4f, 0.1f);
		if (!MR.LS) {
			r = MR.SR(0.2f, 0.05f, 0.6f, 0.1f);
		}
		int titleSize = 20;
		int subtitleSize = 16;
		int tableSize = 13;
		int introSize = 10;
		GUI.Label(r, "MISSION INTRO", OurStyles.LABELCJ(titleSize));
		if (Game1.MissionDisplayedName != null) {
			r.y += r.height / 2;
			GUI.Label(r, Game1.MissionDisplayedName, OurStyles.LABELCJ(subtitleSize));
		}
		int rowCount = 10;
		int introFirstRow = 0;
		string timesHeading = "No times yet!";
		string scoresHeading = "No scores yet!";
		bool haveEntries = Game1.HighScoreTable.GetEntryCount() > 0;
		bool freestyle = jetpack_newgame_choose_mode.Choice == jetpack_newgame_choose_mode.CHOICE_FREESTYLE;
		// Freestyle hides the table even when entries exist.
		if (freestyle) {
			haveEntries = false;
		}
		if (haveEntries) {
			timesHeading = "BEST TIMES";
			scoresHeading = "BEST SCORES";
		}
		for (int row = 0; row < rowCount; ++row) {
			for (int col = 0; col < 3; ++col) {
				GUIStyle style = OurStyles.LABELCJ(tableSize);
				string text = null;
				if (col == 0) {
					if (row == 0) {
						text = timesHeading;
						if (haveEntries) {
							style = OurStyles.BUTTONBASE(tableSize);
						}
					}
					else if (freestyle) {
						if (row == 1) {
							text = "None in freestyle!";
						}
					}
					else {
						float time = Game1.HighScoreTable.GetTime(row - 1);
						// Only a time of -1 shows the placeholder; zero and other negative times
						// leave the cell blank.
						if (time == -1f) {
							text = "--:--";
						}
						if (time > 0f) {
							text = Statistics.TimeFormatter(time);
						}
					}
				}
				if (col == 1) {
					if (row == 0) {
						text = scoresHeading;
						if (haveEntries) {
							style = OurStyles.BUTTONBASE(tableSize);
						}
					}
					else if (freestyle) {
						if (row == 1) {
							text = "None in freestyle!";
						}
					}
					else {
						style = OurStyles.LABELRJ(tableSize);
						int score = Game1.HighScoreTable.GetScore(row - 1);
						if (score > 0) {
							text = score.ToString() + "    ";
						}
					}
				}
				if (col == 2) {
					if (playable != null && row >= introFirstRow) {
						int line = row - introFirstRow;
						if (line < playable.GameIntroTextLines.Length) {
							text = playable.GameIntroTextLines[line];
							if (row > 0) {
								style = OurStyles.LABELCJ(introSize);
							}
						}
					}
					if (row >= 3) {
						text = null;
						if (row == 3) {
							text = "WEATHER REPORT:";
						}
						if (row == 4) {
							text = "    Wind Speed: " + SETTINGS.WindStrength.ToString();
						}
						if (row == 5) {
							text = "    Turbulence: " + SETTINGS.CurrentTurbulence.Description;
						}
						style = OurStyles.LABELLJ(tableSize);
					}
				}
				if (text != null) {
					// Clicking a cell in the first two columns sets the sort to time or score and
					// re-sorts at once.
					switch (col) {
					case 0:
						if (GUI.Button(rscores(col, row), text, style)) {
							DSM.HighScoreSortByTime.bValue = true;
							Game1.HighScoreTable.SortAccordingToDatasack();
						}
						break;
					case 1:
						if (GUI.Button(rscores(col, row), text, style)) {
							DSM.HighScoreSortByTime.bValue = false;
							Game1.HighScoreTable.SortAccordingToDatasack();
						}
						break;
					default:
						GUI.Label(rother(col, row), text, style);
						break;
					}
				}
			}
		}
		// This line is drawn in the row just below the table and spans both score columns.
		if (ghse != null && ghse.Score > 0) {
			r = rpair(rowCount);
			GUI.color = Color.cyan;
			GUI.Label(r, string.Format("Global High Score: {0}", ghse.Score), OurStyles.LABELCJ(tableSize));
			GUI.color = Color.white;
		}
		if (Game1.ThumbnailGraphic) {
			// The rect is pulled left from its x by its own width and made square, with a side of
			// 0.1 of MR.MAXAXIS.
			r = MR.SR(1f, 0f, 0f, 0f);
			float thumbSize = MR.MAXAXIS * 0.1f;
			r.width = thumbSize;
			r.x -= r.width;
			r.height = r.width;
			GUI.DrawTexture(r, Game1.ThumbnailGraphic);
		}
		r = MR.SR(0.75f, 0.75f, 0.24f, 0.24f);
		GUI.color = Color.green;
		// An empty button provides the click area, and the label is drawn on top of it after the
		// wiggle.
		if (GUI.Button(r, string.Empty, OurStyles.BUTTONBASE(subtitleSize))) {
			DoProceed();
		}
		UIEffects.Wiggle(r);
		GUI.Label(r, "PLAY!", OurStyles.LABELCJ(subtitleSize));
		GUI.color = Color.white;
		// GUI.matrix is reset so that later GUI drawing starts with no transform.
		GUI.matrix = Matrix4x4.identity;
	}
}
