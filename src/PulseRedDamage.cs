/*
 * Draws a red screen border whose opacity follows DamageNow. TakeDamagePercent adds to the level,
 * capped at 1, and Update drains it at one unit per second. When a direct getter is supplied, its
 * value replaces the level every frame, overriding both.
 */
using UnityEngine;
using System;

public class PulseRedDamage : MonoBehaviour {

	Func<float> GetDamageDirectly;


	// Utilizd for Follow mode, and takes absolute input value
	const float FadeRate = 1.0f;
	float DamageNow;


	const float MinimumAlpha = 0.1f;
	const float MaximumAlpha = 0.7f;

	public static PulseRedDamage Create(Func<float> GetDamageDirectly)
	{
		PulseRedDamage prd = new GameObject("PulseRedDamage.Create();").AddComponent<PulseRedDamage>();
		prd.GetDamageDirectly = GetDamageDirectly;
		return prd;
	}

	public void TakeDamagePercent(float percent)
	{
		DamageNow += percent;
		if (DamageNow > 1.0f) {
			DamageNow = 1.0f;
		}
	}

	void Update()
	{
		// A level of 1 fades out in one second. The level can dip slightly below zero, and then
		// OnGUI stops drawing.
		if (DamageNow > 0.0f) {
			DamageNow -= FadeRate * Time.deltaTime;
		}


		if (GetDamageDirectly != null) {
			DamageNow = GetDamageDirectly();
		}
	}

	void OnGUI()
	{
		if (DamageNow > 0.0f) {
			GUI.depth = -5;
			Rect r = MR.SR(0.0f, 0.0f, 1.0f, 1.0f);
			// A level of 0.5 gives alpha 0.4. Lerp clamps its input, so the border never goes
			// outside 0.1 to 0.7 while shown.
			GUI.color = new Color(1.0f, 0.0f, 0.0f, Mathf.Lerp(MinimumAlpha, MaximumAlpha, DamageNow));
			GUI.DrawTexture(r, LAZY.t2d_pulse_red_border_32);
		}
	}
}
