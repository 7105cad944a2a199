// Stand-in of the Unity engine: GUIStyle, GUIStyleState, GUISkin, Font and text enums. Plain implementation, no rendering.
namespace UnityEngine
{
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextClipping { Overflow, Clip }

	public class Font : Object { }

	public class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
		internal GUIStyleState Copy() => (GUIStyleState)MemberwiseClone();
	}

	public class GUIStyle
	{
		public string name = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public TextClipping clipping;
		public bool wordWrap, richText, stretchWidth = true, stretchHeight;
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			foreach (var f in typeof(GUIStyle).GetFields()) f.SetValue(this, f.GetValue(other) is GUIStyleState s ? s.Copy() : f.GetValue(other));
		}
		public static GUIStyle none => new GUIStyle();
		public static implicit operator GUIStyle(string styleName) => new GUIStyle { name = styleName };
	}

	public class GUISkin : Object
	{
		static GUIStyle Make(string n, TextAnchor a, bool wrap) { var s = new GUIStyle { name = n, alignment = a, wordWrap = wrap }; s.normal.textColor = Color.white; return s; }
		public GUIStyle label = Make("label", TextAnchor.UpperLeft, true), button = Make("button", TextAnchor.MiddleCenter, false), box = Make("box", TextAnchor.UpperCenter, false);
	}
}
