// Stand-in of the Unity engine: uGUI data holders (Graphic, Image, Text) and RectTransform. Plain implementation, no rendering.
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition, sizeDelta, pivot = new Vector2(0.5f, 0.5f);
		public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour { public Color color = Color.white; }
	public class Image : Graphic { }
	public class Text : Graphic { public string text = ""; }
}
