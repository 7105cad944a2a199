// Stand-in of the Unity engine: IMGUI (GUI, GUIUtility) and the GUI transcript. Plain implementation, no rendering.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public class GUIRecord { public string kind; public Rect? rect; public string text; public Color? color; }

	public static class GUITranscript
	{
		public static List<GUIRecord> Frame = new List<GUIRecord>();
		// IMGUI controls with their screen rect, then uGUI Text and Image with none; a colour where GUI.color was not white
		public static string Format(List<GUIRecord> records) => string.Join("\n", records.Select(r => r.kind
			+ (r.rect is Rect x ? string.Format(CultureInfo.InvariantCulture, " [{0:0.##},{1:0.##},{2:0.##},{3:0.##}]", x.x, x.y, x.width, x.height) : "")
			+ " \"" + r.text.Replace("\n", "\\n") + "\"" + (r.color is Color c ? " " + c : "")));
	}

	public static class GUI
	{
		static List<GUIRecord> cur = new List<GUIRecord>();
		internal static Vector2 off;
		static Rect? clip;
		static readonly Stack<(Vector2, Rect?)> groups = new Stack<(Vector2, Rect?)>();
		static GUISkin _skin;
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;
		public static GUISkin skin { get => _skin ??= new GUISkin(); set => _skin = value; }

		internal static void InternalReset() { InternalBeginFrame(); GUITranscript.Frame = new List<GUIRecord>(); depth = 0; _skin = null; RenderSettings.InternalReset(); }
		internal static void InternalBeginFrame() { cur = new List<GUIRecord>(); matrix = Matrix4x4.identity; color = Color.white; off = Vector2.zero; clip = null; groups.Clear(); }
		internal static void InternalEndFrame()
		{
			foreach (var g in EngineLoop.behaviours.OfType<UI.Graphic>())
				if (g.enabled && !g.destroyed && g.go.activeInHierarchy) cur.Add(new GUIRecord { kind = g.GetType().Name, text = g is UI.Text t ? t.text ?? "" : g.go.name });
			GUITranscript.Frame = cur; cur = new List<GUIRecord>();
		}

		// Records a control with its screen rect (group offset, then GUI.matrix); false when clipped away.
		static bool Put(string kind, Rect r, string text)
		{
			r.position += off;
			if (clip.HasValue && !clip.Value.Overlaps(r)) return false;
			float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
			foreach (var c in new[] { r.min, r.max, new Vector2(r.xMin, r.yMax), new Vector2(r.xMax, r.yMin) })
			{
				var p = matrix.MultiplyPoint3x4(c);
				x0 = Mathf.Min(x0, p.x); y0 = Mathf.Min(y0, p.y); x1 = Mathf.Max(x1, p.x); y1 = Mathf.Max(y1, p.y);
			}
			cur.Add(new GUIRecord { kind = kind, rect = Rect.MinMaxRect(x0, y0, x1, y1), text = text ?? "", color = color != Color.white ? color : null });
			return true;
		}

		static bool Clicked(Rect r)
		{
			if (!Input.GetMouseButtonUp(0)) return false;
			Vector3 m = Input.mousePosition;
			Vector2 p = matrix.inverse.MultiplyPoint3x4(new Vector3(m.x, Screen.height - m.y, 0));
			return r.Contains(p - off) && (!clip.HasValue || clip.Value.Contains(p));
		}

		public static void Label(Rect position, string text, GUIStyle style = null) => Put("Label", position, text);
		public static bool Button(Rect position, string text, GUIStyle style = null) => Put("Button", position, text) && Clicked(position);
		public static bool Button(Rect position, Texture image, GUIStyle style = null) => Put("Button", position, image != null ? image.name : "") && Clicked(position);

		public static void DrawTexture(Rect position, Texture image)
		{
			if (image == null) { Debug.LogWarning("null texture passed to GUI.DrawTexture"); return; }
			Put("DrawTexture", position, image.name);
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0, Mathf.Max(0, viewRect.width - position.width));
			scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0, Mathf.Max(0, viewRect.height - position.height));
			groups.Push((off, clip));
			var c = position; c.position += off;
			clip = clip.HasValue ? Rect.MinMaxRect(Mathf.Max(c.xMin, clip.Value.xMin), Mathf.Max(c.yMin, clip.Value.yMin), Mathf.Min(c.xMax, clip.Value.xMax), Mathf.Min(c.yMax, clip.Value.yMax)) : c;
			off += position.position - scrollPosition - viewRect.position;
			return scrollPosition;
		}

		public static void EndScrollView() { if (groups.Count > 0) (off, clip) = groups.Pop(); }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector3 p = pivotPoint + GUI.off;
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}
}
