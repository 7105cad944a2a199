// Stand-in of the Unity engine: GUIStyle, GUIStyleState, GUISkin, Font and text enums. Plain implementation, no rendering.
namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Font : Object { }

	public class GUIStyleState
	{
		public Color textColor = Color.black;
		internal GUIStyleState Copy() => (GUIStyleState)MemberwiseClone();
	}

	public class GUIStyle
	{
		public string name = "";
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap, richText;
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			foreach (var f in typeof(GUIStyle).GetFields()) f.SetValue(this, f.GetValue(other) is GUIStyleState s ? s.Copy() : f.GetValue(other));
		}
		public static implicit operator GUIStyle(string styleName) => new GUIStyle { name = styleName };
	}

	public class GUISkin : Object
	{
		static GUIStyle Make(string n, TextAnchor a, bool wrap) { var s = new GUIStyle { name = n, alignment = a, wordWrap = wrap }; s.normal.textColor = Color.white; return s; }
		public GUIStyle button = Make("button", TextAnchor.MiddleCenter, false);
	}
}
