using System;
using UnityEngine;

// Draws a thumb over each virtual stick, faded by its alpha.
public class ThumbOverlayRig : MonoBehaviour
{
	public Func<float> GetAlphaLeft, GetAlphaRight;
	public Func<Vector2> GetPositionLeft, GetPositionRight;

	public static ThumbOverlayRig Create()
	{
		return new GameObject("ThumbOverlayRig.Create();").AddComponent<ThumbOverlayRig>();
	}

	void DrawThumb(float alpha, Vector2 pos)
	{
		if (alpha <= 0f) return;
		float s = MR.MINAXIS * 0.1f;
		GUI.color = new Color(1f, 0.85f, 0.7f, alpha * 0.6f);
		GUI.DrawTexture(new Rect(pos.x - s / 2, pos.y - s / 2, s, s), LAZY.t2d_white32x32);
	}

	void OnGUI()
	{
		DrawThumb(GetAlphaLeft(), GetPositionLeft());
		DrawThumb(GetAlphaRight(), GetPositionRight());
		GUI.color = Color.white;
	}
}
