/*
 * Draws a 30% black rectangle behind the gauges, shifted by `HUD.ShakingOffset`; `Create` zeroes
 * that offset.
 */
using UnityEngine;

public class HUD_Backdrop : MonoBehaviour
{

	Rect r_Backdrop;


	public static HUD_Backdrop Create(Rect r)
	{
		GameObject go = new GameObject("HUD_Backdrop.Create();");
		HUD_Backdrop result = go.AddComponent<HUD_Backdrop>();

		result.r_Backdrop = r;
		HUD.ShakingOffset = Vector2.zero;
		return result;
	}



	
	private void OnGUI()
	{
		GUI.depth = 10;
		GUI.color = new Color(0f, 0f, 0f, 0.3f);

		Rect rFinal = r_Backdrop;
		rFinal.center += HUD.ShakingOffset;

		GUI.DrawTexture(
			rFinal, LAZY.t2d_white32x32);

	}
}
