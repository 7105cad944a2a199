using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// a scene's uGUI canvas as the host shows it: its texts as labels, its buttons as GUI buttons
public class SceneCanvas : MonoBehaviour
{
	List<Func<string>> texts = new List<Func<string>>();
	List<string> labels = new List<string>();
	List<Action> clicks = new List<Action>();

	public void AddText(Func<string> text)
	{
		texts.Add(text);
	}

	// a uGUI Text of the canvas: the host's transcript shows it
	public Text AddText()
	{
		return new GameObject("Text").AddComponent<Text>();
	}

	public void AddButton(string label, Action click)
	{
		labels.Add(label);
		clicks.Add(click);
	}

	void OnGUI()
	{
		for (int i = 0; i < texts.Count; i++)
			GUI.Label(MR.SR(0.05f, 0.05f + i * 0.15f, 0.5f, 0.14f), texts[i](), OurStyles.LABELLJ(12));
		for (int i = 0; i < clicks.Count; i++)
			if (GUI.Button(MR.SR(0.6f, 0.05f + i * 0.11f, 0.22f, 0.1f), labels[i], OurStyles.BUTTONBASE(10)))
				clicks[i]();
	}
}
