using System;
using UnityEngine;

// Virtual analog stick: a finger put down inside r_downable becomes the stick's centre, moving away from it deflects the stick.
public class VAButton : MonoBehaviour
{
	public Rect r_downable;	// GUI coordinates
	public bool doClamp;
	public bool doNormalize;
	public string label;
	public Func<string> GetLabel;
	public bool fingerDown;
	public Vector2 output;
	public Vector2 outputRaw;

	const int NoFinger = -1000;
	int fingerId = NoFinger;
	Vector2 fingerOrigin;

	float Radius { get { return MR.MINAXIS * 0.12f; } }

	static Vector2 ToGUI(Vector3 p)
	{
		return new Vector2(p.x, Screen.height - p.y);
	}

	// where the thumb is, in GUI coordinates
	public Vector2 GetFingerCenter()
	{
		Vector2 c = fingerId != NoFinger ? fingerOrigin : r_downable.center;
		return c + new Vector2(output.x, -output.y) * Radius;
	}

	void Update()
	{
		MicroTouch mine = null;
		foreach (var mt in MicroTouch.GatherMicroTouches())
		{
			bool live = mt.phase != TouchPhase.Ended && mt.phase != TouchPhase.Canceled;
			if (fingerId == NoFinger && live && r_downable.Contains(ToGUI(mt.position)))
			{
				fingerId = mt.fingerId;
				fingerOrigin = ToGUI(mt.position);
			}
			if (mt.fingerId == fingerId) mine = mt;
		}
		if (mine == null || mine.phase == TouchPhase.Ended || mine.phase == TouchPhase.Canceled)
		{
			fingerId = NoFinger;
			fingerDown = false;
			output = Vector2.zero;
			outputRaw = output;
			return;
		}
		fingerDown = true;
		Vector2 d = (ToGUI(mine.position) - fingerOrigin) / Radius;
		Vector2 v = new Vector2(d.x, -d.y);
		if (doNormalize && v.magnitude > 0f) v = v.normalized;
		if (doClamp) v = new Vector2(Mathf.Clamp(v.x, -1f, 1f), Mathf.Clamp(v.y, -1f, 1f));
		output = v;
		outputRaw = output;
	}

	void OnGUI()
	{
		GUI.color = new Color(0.7f, 0.7f, 0.7f, 0.7f);
		string s = GetLabel != null ? GetLabel() : label;
		if (!string.IsNullOrEmpty(s))
		{
			GUI.Label(r_downable, s, OurStyles.LABELCJ(14));
		}
		if (fingerDown)
		{
			float a = Radius;
			GUI.color = new Color(1f, 1f, 1f, 0.2f);
			GUI.DrawTexture(new Rect(fingerOrigin.x - a, fingerOrigin.y - a, a * 2f, a * 2f), LAZY.t2d_white32x32);
			Vector2 c = GetFingerCenter();
			a *= 0.4f;
			GUI.color = new Color(1f, 1f, 1f, 0.5f);
			GUI.DrawTexture(new Rect(c.x - a, c.y - a, a * 2f, a * 2f), LAZY.t2d_white32x32);
		}
		GUI.color = Color.white;
	}
}
