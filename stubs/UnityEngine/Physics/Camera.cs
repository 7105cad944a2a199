// Stand-in of the Unity engine: Camera (projection math between world, viewport and screen). Plain implementation, no rendering.
using System.Collections.Generic;

namespace UnityEngine
{

	public class Camera : Behaviour
	{
		internal static readonly List<Camera> all = new List<Camera>();
		public static Camera main
		{
			get { foreach (var c in all) if (c != null && c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c; return null; }
		}

		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);

		// Pixels of the screen (origin bottom-left) covered by rect.
		public Rect pixelRect
		{
			get
			{
				float W = Screen.width, H = Screen.height, x0 = Mathf.Clamp01(rect.xMin), y0 = Mathf.Clamp01(rect.yMin);
				return new Rect(x0 * W, y0 * H, (Mathf.Clamp01(rect.xMax) - x0) * W, (Mathf.Clamp01(rect.yMax) - y0) * H);
			}
		}
		public float aspect { get { var r = pixelRect; return r.height > 0 ? r.width / r.height : 1f; } }

		// Half width and height of the view at distance z along the camera's +Z.
		Vector2 Half(float z)
		{
			float hy = z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(hy * aspect, hy);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			var k = Half(position.z);
			return transform.position + transform.rotation * new Vector3((2 * position.x - 1) * k.x, (2 * position.y - 1) * k.y, position.z);
		}
		Vector3 ScreenToViewport(Vector3 p) { var r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
		public Ray ViewportPointToRay(Vector3 position)
		{
			var o = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(o, o - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 position) => ViewportPointToRay(ScreenToViewport(position));

		internal override void InternalOnAdded() => all.Add(this);
		internal override void InternalOnRemoved() => all.Remove(this);
	}
}
