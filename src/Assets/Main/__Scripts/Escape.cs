using System;
using System.Collections.Generic;
using UnityEngine;

public class Escape : MonoBehaviour
{
	public bool NeedConfirmation = true;
	public bool NeedPauseOverlay;
	public string WhereTo = mainmenu.s_TopLevelMenu;
	public Action OnEscape;

	static List<Escape> All = new List<Escape>();

	PauseOverlay overlay;
	bool asking;

	// Touch devices get an on-screen back button in the upper left corner.
	bool ShowsButton { get { return !configure.Instance.hasKB; } }

	public static void Unhide()
	{
		foreach (Escape esc in All)
			esc.enabled = true;
	}

	public static bool AreaAvailable()
	{
		return !All.Exists(esc => esc.enabled && esc.gameObject.activeInHierarchy && esc.ShowsButton);
	}

	void Awake()
	{
		All.Add(this);
	}

	void OnDestroy()
	{
		All.Remove(this);
	}

	void Pressed()
	{
		if (asking)
		{
			Answer(false);
		}
		else if (overlay)
		{
			Destroy(overlay.gameObject);
		}
		else if (NeedPauseOverlay)
		{
			overlay = PauseOverlay.Create(true);
			overlay.OnQuit = Quit;
		}
		else
		{
			Quit();
		}
	}

	void Quit()
	{
		if (!NeedConfirmation)
		{
			Act();
			return;
		}
		asking = true;
		if (overlay)
			overlay.gameObject.SetActive(false);
	}

	void Answer(bool yes)
	{
		asking = false;
		if (yes)
			Act();
		else if (overlay)
			overlay.gameObject.SetActive(true);
	}

	void Act()
	{
		if (overlay)
		{
			Destroy(overlay.gameObject);
			Time.timeScale = 1;
		}
		if (OnEscape != null)
			OnEscape();
		else
			STATE.GotoScene(WhereTo);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			Pressed();
	}

	void OnGUI()
	{
		GUI.depth = -20;
		GUI.color = Color.white;
		if (asking)
		{
			GUI.Label(MR.SR(0.2f, 0.3f, 0.6f, 0.12f), "ARE YOU SURE?", OurStyles.LABELCJ(24));
			if (GUI.Button(MR.SR(0.25f, 0.45f, 0.22f, 0.12f), "YES", OurStyles.BUTTONBASE(20)))
				Answer(true);
			if (GUI.Button(MR.SR(0.53f, 0.45f, 0.22f, 0.12f), "NO", OurStyles.BUTTONBASE(20)))
				Answer(false);
			return;
		}
		if (!overlay && ShowsButton)
		{
			Rect r = MR.SR(0.01f, 0.01f);
			r.width = r.height = MR.MINAXIS * 0.12f;
			GUI.color = new Color(1, 1, 1, 0.5f);
			if (GUI.Button(r, NeedPauseOverlay ? "II" : "<", OurStyles.BUTTONBASE(16)))
				Pressed();
			GUI.color = Color.white;
		}
	}
}
