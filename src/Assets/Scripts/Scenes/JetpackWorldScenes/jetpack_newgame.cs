/*
 * Runs the new-game menu: mode tiles, then a level chooser with per-mode toggles, then the
 * hand-off to the intro scene. Start loops until jetpack_newgame_choose_mode sets Continue. It
 * sends the options choice to the options scene, and otherwise runs DoLevelChooser. DoLevelChooser
 * waits on SelectLevelCoRo until a level is ready or Escape sets EscapeLevelChooser. The static
 * headingOut flag hides this OnGUI once the scene starts leaving.
 */
using System.Collections;
using UnityEngine;

public class jetpack_newgame : MonoBehaviour {
	public GameObject LoadingCanvasOverlayInstance;
	/// <summary>
	/// These are static so the static coroutines can share them; the Escape handler sets
	/// EscapeLevelChooser to end the chooser wait.
	/// </summary>
	static bool EscapeLevelChooser = false;
	static bool headingOut = false;

	static IEnumerator SelectLevelCoRo() {
		DSM.SpaceFlightGoalLimit.iValue = 0; // defaults
		EscapeLevelChooser = false;
		Game1.PreconfigureAppropriately();
		var lc1 = LevelChooser1.Create();
		var or = lc1.gameObject;
		switch (jetpack_newgame_choose_mode.Choice)
		{
		case jetpack_newgame_choose_mode.CHOICE_FREESTYLE:
			or.AddComponent<ToggleGame1DamageConfigs>();
			or.AddComponent<ToggleFuelConfig>();
			ToggleOriginalAltitudeHold.Attach(or, 0);
			or.AddComponent<ToggleTemperature>();
			ToggleWeather.Attach(or, 1);
			or.AddComponent<ToggleGame1Difficulty>();
			or.AddComponent<ToggleGoalCount>();
			break;
		case jetpack_newgame_choose_mode.CHOICE_SPACE:
			ToggleSpaceFlightControlMargin.Attach(or);
			ToggleSpaceFlightGravitySetting.Attach(or);
			ToggleDarkNightMode.Attach(or);
			ToggleSpaceFlightEngineMode.Attach(or);
			ToggleWeather.Attach(or, 0);
			or.AddComponent<ToggleSpaceFlightDamageConfig>();
			or.AddComponent<ToggleSpaceFlightFuelConfig>();
			break;
		}
		// keyboard or joystick toggles here! (none means it doesn't matter)
		if (configure.Instance.CanUseKeyboardOrJoystick) {
			ToggleKeyboardJoystick.Attach(or);
		}
		// Space mode runs the tutorial until its completion value equals the mark. Each start
		// moves the tutorial step forward and queues the tutorial playables from that step.
		if (jetpack_newgame_choose_mode.Choice == jetpack_newgame_choose_mode.CHOICE_SPACE) {
			bool needsTutorialPlayables = true;
			if (DSM.SpaceFlightTutorial1.Completed.Value == DSM.SpaceFlightTutorial1.CompletedMARK.Value) {
				needsTutorialPlayables = false;
			}
			if (needsTutorialPlayables) {
				DSM.GameWasStartedInTutorialMode.bValue = true;
				DSM.SpaceFlightTutorial1.Step.iValue++;
				SpaceFlightPlayables.ConfigureTutorialSettings();
				AppEventLogger.SendAppEventGeneric(string.Format("SpaceFlightContentTutorial1/Gravity:{0}", SpaceFlightGravitySetting.Current));
				Game1Playable.EnqueueAndStartThesePlayables(SpaceFlightPlayables.GetSpaceFlightTutorialPlayables(), DSM.SpaceFlightTutorial1.Step.iValue);
				headingOut = true;
				Destroy(or);
			}
		}
		// Polls once per frame until a level is ready or the player escapes; the chooser object is
		// destroyed afterwards in either case.
		while (!EscapeLevelChooser && !Game1.CheckLevelDelegateReady()) {
			yield return null;
		}
		Destroy(or);
	}

	void Awake() {
		gameObject.AddComponent<jetpack_newgame_choose_mode>().Tiles = Resources.Load<Texture2DCollection>("jetpack_newgame/Tiles");
		LoadingCanvasOverlayInstance = new GameObject("LoadingCanvasOverlay", typeof(LoadingOverlay));
	}

	void OnEnable() {
		headingOut = false;
	}

	public static IEnumerator BeginGameCoRo() {
		headingOut = true;
		yield return null;
		suggest_orientation.GotoScene("jetpack_gameintro", true);
	}

	IEnumerator Start()
	{
		Game1.PreviousGame1Playable = null;
		motd = gameObject.AddComponent<MOTDStrings>();
		STATE.GotoScene("mainmenu_attract_1", true, false);
		jetpack_newgame_choose_mode.Instance.enabled = false;
		// When a level is already ready on entry, the tile and chooser screens are skipped and the
		// game goes straight to the intro.
		if (Game1.CheckLevelDelegateReady()) {
			yield return StartCoroutine(jetpack_newgame.BeginGameCoRo());
			yield break;
		}
		LoadingCanvasOverlayInstance.SetActive(false);

		esc = gameObject.AddComponent<Escape>();
		esc.NeedConfirmation = false;
		esc.OnEscape = delegate() {
			jetpack_newgame_choose_mode.Continue = false;
			jetpack_newgame_choose_mode.Choice = jetpack_newgame_choose_mode.CHOICE_UNKNOWN;
			EscapeLevelChooser = true;
		};
		FENVOLIXLogoEtc.Create();
		DSM.SpaceFlightShouldReturnToDebugNewgame.bValue = false;
		do {
			// Choice is stored in PlayerPrefs, so a mode chosen earlier skips the tile screen.
			// Escape is off while the tiles are shown and on during the chooser.
			while (jetpack_newgame_choose_mode.Choice < 0) {
				jetpack_newgame_choose_mode.Instance.enabled = true;
				esc.enabled = false;

				yield return new WaitUntil(() => jetpack_newgame_choose_mode.Continue);
				esc.enabled = true;
				jetpack_newgame_choose_mode.Instance.enabled = false;
				// Options is cleared before leaving, so the next visit shows the tiles instead of
				// reopening options.
				if (jetpack_newgame_choose_mode.Choice == jetpack_newgame_choose_mode.CHOICE_OPTIONS)
				{
					jetpack_newgame_choose_mode.Choice = jetpack_newgame_choose_mode.CHOICE_UNKNOWN;
					STATE.GotoScene("options", false, false);
					yield break;
				}
			}

			// If the chooser ends by escape, Choice has been reset to unknown, so the loop shows
			// the tiles again.
			yield return DoLevelChooser();
		} while (true);
	}

	MOTDStrings motd;
	Escape esc;

	IEnumerator DoLevelChooser() {
		yield return StartCoroutine(SelectLevelCoRo());
		if (!Game1.CheckLevelDelegateReady()) {
			yield break;
		}
		yield return StartCoroutine(jetpack_newgame.BeginGameCoRo());
		// Escape is removed once the game is starting, and the loading overlay is shown one frame
		// later.
		Destroy(esc);
		yield return null;
		LoadingCanvasOverlayInstance.SetActive(true);
	}

	void OnGUI() {
		if (headingOut) {
			return;
		}
		if (jetpack_newgame_choose_mode.Choice >= 0) {
			GUI.Label(MR.SR(0.2f, 0.01f, 0.6f, 0.08f), jetpack_newgame_choose_mode.Instance.GetActiveTileCaption(), OurStyles.LABELCJ(MR.LS?24:16));
			GUI.Label(MR.SR(0.2f, 0.09f, 0.6f, 0.1f), "CHOOSE A LEVEL!", OurStyles.LABELCJ(MR.LS?24:16));
		}
		else {
			GUI.Label(MR.SR(0.2f, 0.05f, 0.6f, 0.1f), "JETPACK OBVOVIO!", OurStyles.LABELCJ(MR.LS?32:20));
		}
		// The message-of-the-day strip is drawn except when freestyle or space is chosen.
		switch (jetpack_newgame_choose_mode.Choice)
		{
		case jetpack_newgame_choose_mode.CHOICE_FREESTYLE:
		case jetpack_newgame_choose_mode.CHOICE_SPACE:
			break;
		default:
			Rect r = MR.SR(0f, 0.92f, 1f, 0.08f);
			motd.OnGUI_Manual(Time.time, r);
			break;
		}
	}
}
