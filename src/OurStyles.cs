using System.Collections.Generic;
using UnityEngine;

public static class OurStyles
{
	static Dictionary<string, GUIStyle> Cache = new Dictionary<string, GUIStyle>();

	static GUIStyle Get(string kind, int fontSize, TextAnchor anchor, bool button = false, bool wrap = false, string font = null)
	{
		int size = Mathf.Max(1, (int)(fontSize * MR.MINAXIS / 320));
		string key = kind + size;
		GUIStyle style;
		if (!Cache.TryGetValue(key, out style))
		{
			style = button ? new GUIStyle(GUI.skin.button) : new GUIStyle();
			style.fontSize = size;
			style.alignment = anchor;
			style.wordWrap = wrap;
			style.richText = true;
			style.normal.textColor = Color.white;
			if (font != null)
				style.font = Resources.Load<Font>(font);
			Cache[key] = style;
		}
		return style;
	}

	public static GUIStyle BUTTONBASE(int fontSize) { return Get("BUTTONBASE", fontSize, TextAnchor.MiddleCenter, true, true); }
	public static GUIStyle LABELCJ(int fontSize) { return Get("LABELCJ", fontSize, TextAnchor.MiddleCenter); }
	public static GUIStyle LABELLJ(int fontSize) { return Get("LABELLJ", fontSize, TextAnchor.MiddleLeft); }
	public static GUIStyle LABELRJ(int fontSize) { return Get("LABELRJ", fontSize, TextAnchor.MiddleRight); }
	public static GUIStyle LABELULX(int fontSize) { return Get("LABELULX", fontSize, TextAnchor.UpperLeft); }
	public static GUIStyle LABELURX(int fontSize) { return Get("LABELURX", fontSize, TextAnchor.UpperRight); }
	public static GUIStyle LABELBCJ(int fontSize) { return Get("LABELBCJ", fontSize, TextAnchor.LowerCenter); }
	public static GUIStyle CENTERWRAP(int fontSize) { return Get("CENTERWRAP", fontSize, TextAnchor.MiddleCenter, false, true); }
	public static GUIStyle SEVENSEGMENTCJ(int fontSize) { return Get("SEVENSEGMENTCJ", fontSize, TextAnchor.MiddleCenter, false, false, "Fonts/SevenSegment"); }
}
