using System;
using UnityEngine;

public class EscapeDoneButtonOnly : MonoBehaviour
{
	Action onDone;

	public static EscapeDoneButtonOnly Create(Action onDone)
	{
		EscapeDoneButtonOnly edbo = new GameObject("EscapeDoneButtonOnly.Create();").AddComponent<EscapeDoneButtonOnly>();
		edbo.onDone = onDone;
		return edbo;
	}

	void Done()
	{
		Destroy(gameObject);
		onDone();
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Done();
		}
	}

	void OnGUI()
	{
		GUI.color = LevelChooser1.ButtonActiveColor;
		if (GUI.Button(MR.SR(0.35f, 0.05f, 0.3f, 0.12f), "DONE", OurStyles.BUTTONBASE(20)))
		{
			Done();
		}
		GUI.color = Color.white;
	}
}
