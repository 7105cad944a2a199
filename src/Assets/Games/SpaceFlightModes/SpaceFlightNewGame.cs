/*
 * Runs the freestyle new-game menu, where the player cycles through ship variants and through
 * levels listed one per line in a text asset, then starts a spaceflight game. Selections live in
 * shared datasacks as indices. Arrow keys and on-screen buttons both change them, and
 * UpdateIndexedChoices wraps them back into range and rewrites the displayed labels. Buttons set
 * the user-intent datasack to their own name, and OnUserInput receives it through the subscription
 * made in OnEnable.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class SpaceFlightNewGame : MonoBehaviour {
	public GameObjectCollection PossiblePlayerShips; // ship variants are selectable now
	public TextAsset PossibleLevelsTA;
	public const int PlayerShipToUse=0;

    string[] _parts;
	const int numChars = 10;
	/// <summary>
	/// Splits on any line ending and drops empty entries, so blank lines never count as levels; the
	/// result is cached after the first read.
	/// </summary>
	string[] PossibleLevels {
		get {
			if(_parts==null) {
				_parts = PossibleLevelsTA.text.Split( 
					new string[] { "\r\n", "\n", "\r" },
					System.StringSplitOptions.RemoveEmptyEntries
		        );
			}
			return _parts;
		}
	}

	void Awake() {
		// These loads replace any inspector values.
		PossiblePlayerShips = Resources.Load<GameObjectCollection>("SpaceFlightTest1/PossiblePlayerShips");
		PossibleLevelsTA = Resources.Load<TextAsset>("SpaceFlightNewGame/PossibleLevels");
		var canvas = gameObject.AddComponent<SceneCanvas>();
		canvas.AddText(() => DSM.SpaceFlightDisplayedPlayerShip.Value);
		canvas.AddText(() => DSM.SpaceFlightDisplayedLevel.Value);
		foreach (string b in new[] { "ButtonPlayerShipDown", "ButtonPlayerShipUp", "ButtonLevelDown", "ButtonLevelUp", "ButtonPlay" })
			canvas.AddButton(b.Substring(6), () => DSM.UserIntent.Value = b);
	}

	// Use this for initialization
	void Start() {
		var escCom = gameObject.AddComponent<Escape>();
		escCom.NeedConfirmation = false;
		escCom.WhereTo = "futurepreviewmenu";
		// Brings the stored indices into range before the labels are first shown.
		UpdateIndexedChoices();

		gameObject.AddComponent<ToggleGoalCount>();
		gameObject.AddComponent<ToggleSpaceflightCameras>();
		ToggleSpaceFlightControlMargin.Attach( gameObject );
		gameObject.AddComponent<ToggleSpaceFlightEGPWS>();
		ToggleSpaceFlightGravitySetting.Attach( gameObject );
		gameObject.AddComponent<ToggleSpaceflightStabilityAugmentation>();

        DSM.SpaceFlightShouldReturnToDebugNewgame.bValue = true;
        
	}

	void DoProceed() {
        DSM.SpaceFlightGoalCount.iValue = SETTINGS.FreeStyleGoalCurrentCount;

		// Passes the text of the selected level line as the level entry.
		Game1Playable pl = SpaceFlightPlayables.SpaceFlightPlayable("FREESTYLE/SFNEWGAME", PossibleLevels[DSM.SpaceFlightSelectedLevel.iValue],0, null);
		SpaceFlightPlayables.StartSpaceflightGame(pl);
	}

	void UpdateCursorKeys() {
		// Left and right change the ship and down and up change the level, like the matching
		// buttons.
		if(Input.GetKeyDown(KeyCode.LeftArrow)) {
			DSM.SpaceFlightSelectedPlayerShip.iValue --;
			UpdateIndexedChoices();
		}
		if(Input.GetKeyDown(KeyCode.RightArrow)) {
			DSM.SpaceFlightSelectedPlayerShip.iValue ++;
			UpdateIndexedChoices();
		}
		if(Input.GetKeyDown(KeyCode.DownArrow)) {
			DSM.SpaceFlightSelectedLevel.iValue --;
			UpdateIndexedChoices();
		}
		if(Input.GetKeyDown(KeyCode.UpArrow)) {
			DSM.SpaceFlightSelectedLevel.iValue ++;
			UpdateIndexedChoices();
		}
	}

	void Update() {
		UpdateCursorKeys();
	}

	void UpdateIndexedChoices() {
		// The level index wraps: -1 becomes the last line and the count becomes 0; e.g. with five
		// levels, 5 gives 0.
		if(DSM.SpaceFlightSelectedLevel.iValue < 0) {
			DSM.SpaceFlightSelectedLevel.iValue = PossibleLevels.Length-1;
		}
		if(DSM.SpaceFlightSelectedLevel.iValue >= PossibleLevels.Length) {
			DSM.SpaceFlightSelectedLevel.iValue = 0;
		}

		// Shows a 1-based position, e.g. "Level Choice 1/5:" followed by the line text.
		DSM.SpaceFlightDisplayedLevel.Value = string.Format("Level Choice {0}/{1}:\n{2}",
			DSM.SpaceFlightSelectedLevel.iValue+1,
			PossibleLevels.Length,
			LastPart( PossibleLevels[DSM.SpaceFlightSelectedLevel.iValue] )
		);

		// A negative ship index goes to the last ship before ConstrainIndex is applied.
		if(DSM.SpaceFlightSelectedPlayerShip.iValue < 0) {
			DSM.SpaceFlightSelectedPlayerShip.iValue = PossiblePlayerShips.Length-1;
		}
		DSM.SpaceFlightSelectedPlayerShip.iValue = PossiblePlayerShips.ConstrainIndex(DSM.SpaceFlightSelectedPlayerShip.iValue , true);

		DSM.SpaceFlightDisplayedPlayerShip.Value = string.Format("Player Vehicle {0}/{1}:\n{2}",
			DSM.SpaceFlightSelectedPlayerShip.iValue + 1,
			PossiblePlayerShips.Length,
			LastPart( PossiblePlayerShips[DSM.SpaceFlightSelectedPlayerShip.iValue].name )
		);
	}

	string LastPart(string s) {
		// Returns its input unchanged.
		return s;
	}

	void OnUserInput(Datasack ds) {
		// Intents not listed here are ignored.
		switch(ds.Value) {
		case "ButtonPlay": DoProceed(); break;
		case "ButtonPlayerShipUp" :
			DSM.SpaceFlightSelectedPlayerShip.iValue ++;
			UpdateIndexedChoices(); 
			break;
		case "ButtonPlayerShipDown":
			DSM.SpaceFlightSelectedPlayerShip.iValue --;
			UpdateIndexedChoices(); 
			break;
		case "ButtonLevelUp" :
			DSM.SpaceFlightSelectedLevel.iValue ++;
			UpdateIndexedChoices(); 
			break;
		case "ButtonLevelDown":
			DSM.SpaceFlightSelectedLevel.iValue --;
			UpdateIndexedChoices(); 
			break;
		}

	}
	void OnEnable() {
		DSM.UserIntent.OnChanged += OnUserInput;
	}
	void OnDisable() {
		DSM.UserIntent.OnChanged -= OnUserInput;
	}
}
