/*
 * Fades the screen to red. Update raises alpha from 0 toward 1 over 1.5 seconds and OnGUI draws a
 * full-screen white texture tinted with it. Then the component removes itself and reports the
 * player perished.
 */
using UnityEngine;

public class PlayerType1DemiseFadeOut : MonoBehaviour {

	const float TimeToFade = 1.5f;



	float timeElapsed;
	float alpha;


	public static PlayerType1DemiseFadeOut Attach(GameObject go)
	{
		return go.AddComponent<PlayerType1DemiseFadeOut>();
	}

	void Update()
	{
		alpha = timeElapsed / TimeToFade;


		timeElapsed += Time.deltaTime;
		if (timeElapsed >= TimeToFade) {
			Destroy(this);
			Game1.GameOver(MissionStatusType.Perished);
		}
	}

	void OnGUI()
	{
		GUI.depth = -5;
		GUI.color = new Color(1.0f, 0.0f, 0.0f, alpha);
		GUI.DrawTexture(MR.SR(0.0f, 0.0f, 1.0f, 1.0f), LAZY.t2d_white32x32);
	}
}
