using System;
using System.Collections.Generic;
using UnityEngine;

public class PauseOverlay : MonoBehaviour
{
	public static Action ResetDelegate { get; set; }
	public static Action<GameObject> ExtraStuffToCreate { get; set; }

	public Action OnQuit;

	bool pausing;
	List<GameObject> hidden = new List<GameObject>();

	public static void ClearDelegates()
	{
		ResetDelegate = null;
		ExtraStuffToCreate = null;
	}

	// pausing: stops game time and offers RESUME / RESTART / QUIT above the controls.
	public static PauseOverlay Create(bool pausing)
	{
		PauseOverlay po = new GameObject("PauseOverlay.Create();").AddComponent<PauseOverlay>();
		po.pausing = pausing;
		foreach (HideMeOnPauseOverlay hmopo in FindObjectsOfType<HideMeOnPauseOverlay>())
		{
			po.hidden.Add(hmopo.gameObject);
			hmopo.gameObject.SetActive(false);
		}
		GameObject go = po.gameObject;
		go.AddComponent<ToggleControlSensitivity>();
		go.AddComponent<ToggleControlAxes>();
		go.AddComponent<ToggleAllControlLawFunctions>();
		go.AddComponent<TogglePitchAxisInvert>();
		if (ExtraStuffToCreate != null)
			ExtraStuffToCreate(go);
		if (pausing)
			Time.timeScale = 0;
		return po;
	}

	void OnDestroy()
	{
		if (pausing)
			Time.timeScale = 1;
		foreach (GameObject go in hidden)
		{
			if (go)
				go.SetActive(true);
		}
	}

	void OnGUI()
	{
		if (!pausing)
			return;
		GUI.depth = -10;
		GUI.color = Color.white;
		GUI.Label(MR.SR(0.3f, 0.01f, 0.4f, 0.08f), "PAUSED", OurStyles.LABELCJ(24));
		Rect r = MR.SR(0.02f, 0.12f, 0.22f, 0.1f);
		if (GUI.Button(r, "RESUME", OurStyles.BUTTONBASE(16)))
		{
			Destroy(gameObject);
		}
		if (ResetDelegate != null)
		{
			r.y += r.height * 1.2f;
			if (GUI.Button(r, "RESTART", OurStyles.BUTTONBASE(16)))
			{
				Destroy(gameObject);
				ResetDelegate();
			}
		}
		if (OnQuit != null)
		{
			r.y += r.height * 1.2f;
			GUI.color = LevelChooser1.ButtonDangerColor;
			if (GUI.Button(r, "QUIT", OurStyles.BUTTONBASE(16)))
			{
				OnQuit();
			}
			GUI.color = Color.white;
		}
	}
}
