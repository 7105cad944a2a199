// Stand-in of the Unity engine: uGUI data holders (Graphic, Image, Text) and RectTransform. Plain implementation, no rendering.
namespace UnityEngine
{
	public class RectTransform : Transform { }
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour { public Color color = Color.white; }
	public class Image : Graphic { }
	public class Text : Graphic { public string text = ""; }
}
