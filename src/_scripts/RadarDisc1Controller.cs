using System.Collections.Generic;
using UnityEngine;

// Round radar at the top of the screen: bases (green) and fuel pads (cyan) around the player, heading up.
public class RadarDisc1Controller : MonoBehaviour
{
	const float Range = 300f;

	static RadarDisc1Controller _Instance;
	public static RadarDisc1Controller Instance
	{
		get
		{
			if (!_Instance)
			{
				_Instance = new GameObject("RadarDisc1Controller.Instance;").AddComponent<RadarDisc1Controller>();
			}
			return _Instance;
		}
	}

	class Blip
	{
		public Transform tr;
		public Color color;
	}
	List<Blip> blips = new List<Blip>();

	public void AddLandingSite(Transform tr)
	{
		blips.Add(new Blip { tr = tr, color = Color.green });
	}

	public void AddFuelingSite(Transform tr)
	{
		blips.Add(new Blip { tr = tr, color = Color.cyan });
	}

	public void DestroyBlipWatchingMe(Transform tr)
	{
		blips.RemoveAll(b => b.tr == tr);
	}

	void OnGUI()
	{
		var player = STATE.PlayerTransform;
		if (!player) return;
		float radius = MR.MINAXIS * 0.1f;
		Vector2 center = new Vector2(Screen.width * 0.5f, radius * 1.2f);
		var t = LAZY.t2d_white32x32;
		GUI.color = new Color(0f, 0f, 0f, 0.3f);
		GUI.DrawTexture(new Rect(center.x - radius, center.y - radius, radius * 2, radius * 2), t);
		Quaternion toPlayerFrame = Quaternion.Euler(0f, -player.eulerAngles.y, 0f);
		float b = radius * 0.08f;
		foreach (var blip in blips)
		{
			if (!blip.tr) continue;
			Vector3 d = toPlayerFrame * (blip.tr.position - player.position);
			Vector2 p = new Vector2(d.x, -d.z) * (radius / Range);
			if (p.magnitude > radius) p = p.normalized * radius;
			GUI.color = blip.color;
			GUI.DrawTexture(new Rect(center.x + p.x - b, center.y + p.y - b, b * 2, b * 2), t);
		}
		GUI.color = Color.white;
		GUI.DrawTexture(new Rect(center.x - b, center.y - b, b * 2, b * 2), t);
	}
}
