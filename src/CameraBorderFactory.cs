using UnityEngine;

// Black frame around an inset camera's viewport.
public class CameraBorderFactory : MonoBehaviour
{
	const float Thickness = 2f;
	Camera cam;

	public static CameraBorderFactory Attach(Camera cam, Transform parent)
	{
		var cbf = new GameObject("CameraBorderFactory.Attach();").AddComponent<CameraBorderFactory>();
		cbf.transform.SetParent(parent);
		cbf.cam = cam;
		return cbf;
	}

	void OnGUI()
	{
		if (!cam || !cam.enabled) return;
		Rect v = cam.rect;
		float x = v.x * Screen.width, y = (1f - v.y - v.height) * Screen.height;
		float w = v.width * Screen.width, h = v.height * Screen.height;
		var t = LAZY.t2d_white32x32;
		GUI.color = Color.black;
		GUI.DrawTexture(new Rect(x - Thickness, y - Thickness, w + 2 * Thickness, Thickness), t);
		GUI.DrawTexture(new Rect(x - Thickness, y + h, w + 2 * Thickness, Thickness), t);
		GUI.DrawTexture(new Rect(x - Thickness, y, Thickness, h), t);
		GUI.DrawTexture(new Rect(x + w, y, Thickness, h), t);
		GUI.color = Color.white;
	}
}
