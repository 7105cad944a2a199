/*
 * Draws the text from a callback as a GUI label in a fixed screen rectangle, asking the callback
 * anew on each OnGUI call, which can happen several times a frame.
 */
using System;
using UnityEngine;

public class DebugPrintf : MonoBehaviour
{
	Rect r;
	Func<string> GetText;
	
	public static DebugPrintf Create(Rect r, Func<string> GetText)
	{
		var ret = new GameObject("DebugPrintf.Create();").AddComponent<DebugPrintf>();
		ret.r = r;
		ret.GetText = GetText;
		return ret;
	}
	void OnGUI()
	{
		GUI.Label(r, GetText(), OurStyles.LABELCJ(12));
	}
}
