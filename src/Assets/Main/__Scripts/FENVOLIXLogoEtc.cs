using UnityEngine;

public class FENVOLIXLogoEtc : MonoBehaviour
{
	public static FENVOLIXLogoEtc Create()
	{
		return new GameObject("FENVOLIXLogoEtc.Create();").AddComponent<FENVOLIXLogoEtc>();
	}

	void OnGUI()
	{
		Rect r = MR.SR(0.84f, 0.01f, 0.15f, 0.08f);
		GUI.color = new Color(1, 1, 1, 0.7f);
		GUI.DrawTexture(new Rect(r.x, r.y, r.height, r.height), LAZY.t2d_plbmlogo);
		GUI.Label(r, "FENVOLIX", OurStyles.LABELRJ(10));
		GUI.color = Color.white;
	}
}
