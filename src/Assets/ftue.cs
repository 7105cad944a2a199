using System.Collections.Generic;
using UnityEngine;

// controller of scene "ftue" (loaded by zeroscene): the first run, or a run after INTRO RESET, starts the tethered controls lesson; later runs go on to the menu
public class ftue : MonoBehaviour
{
	const string s_FTUEDone = "FTUEDone";

	void Start()
	{
		if (PlayerPrefs.GetInt(s_FTUEDone, 0) != 0)
		{
			STATE.GotoScene(mainmenu.s_MainMenu);
			return;
		}
		PlayerPrefs.SetInt(s_FTUEDone, 1);
		PlayerPrefs.Save();
		TetheredLesson().StartThisPlayableOnly();
		STATE.GotoScene(mainmenu.s_JetpackPlaying);
	}

	public static void ForceFTUERestart()
	{
		PlayerPrefs.SetInt(s_FTUEDone, 0);
		PlayerPrefs.Save();
		STATE.GotoScene(mainmenu.s_FTUE);
	}

	public static IEnumerable<Game1Playable> GetPlayablesTutorial()
	{
		return new List<Game1Playable> { TetheredLesson(), JetpackSchool() };
	}

	static Game1Playable TetheredLesson()
	{
		return new Game1Playable("Tethered Tutorial", CreateTetheredLevel) { SkipGameIntro = true };
	}

	static Game1Playable JetpackSchool()
	{
		return Game1Playable.CreatePlayableFromSceneCommaName("level_jetpack_school_1", "Jetpack School");
	}

	// the player hangs on ropes above the spawn point while FTUESequence1 teaches POWER, PITCH, ROLL and YAW
	static void CreateTetheredLevel()
	{
		Game1.ConfigureUnlimitedFuel();
		GameObject level = MakeTetheredLevel1.Create().gameObject;
		Game1.theLevel = level;
		GameObject ground = GameObject.CreatePrimitive(PrimitiveType.Plane);
		ground.transform.SetParent(level.transform);
		ground.transform.localScale = Vector3.one * 10f;
		Transform spawn = new GameObject("PlayerSpawn").transform;
		spawn.SetParent(level.transform);
		spawn.position = Vector3.up * 5f;
		Transform anchors = new GameObject("Anchors").transform;
		anchors.SetParent(level.transform);
		for (int i = 0; i < 4; i++)
		{
			Transform anchor = new GameObject("Anchor" + i).transform;
			anchor.SetParent(anchors);
			anchor.position = Quaternion.Euler(0f, 45f + 90f * i, 0f) * Vector3.forward * 8f;
		}
		TetheringMechanism tm = level.AddComponent<TetheringMechanism>();
		tm.VerticalForce = 5f;
		tm.HorizontalForce = 2f;
		FTUESequence1 seq = level.AddComponent<FTUESequence1>();
		seq.t2d_HashedRoundedSquare = Resources.Load<Texture2D>("Textures/HashedRoundedSquare");
		seq.t2d_HashedRoundedTall = Resources.Load<Texture2D>("Textures/HashedRoundedTall");
		foreach (Escape esc in FindObjectsOfType<Escape>())
			esc.enabled = false;
		DelayedArrowDestroy();
	}

	// the lesson has no goal to point at: remove the directional arrow once jetpack_playing has made it
	public static void DelayedArrowDestroy()
	{
		CallEveryUpdate watcher = null;
		watcher = CallEveryUpdate.Create(() =>
		{
			DirectionalSpatialArrowIndicator dsai = FindObjectOfType<DirectionalSpatialArrowIndicator>();
			if (dsai)
			{
				Destroy(dsai.gameObject);
				Destroy(watcher.gameObject);
			}
		});
	}

	public static void CreateAdhocNextButton()
	{
		AdhocGUIButton next = AdhocGUIButton.Create(0.76f, 0.01f, 0.24f, 0.14f, "NEXT", 20, () =>
		{
			JetpackSchool().StartThisPlayableOnly();
			STATE.GotoScene(mainmenu.s_JetpackGameIntro);
		});
		next.pulse = true;
	}
}
