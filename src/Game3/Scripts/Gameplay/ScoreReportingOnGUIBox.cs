/*
 * Shows a translucent score panel at the bottom centre of the screen with three DSM text values:
 * left, right and footer. Create destroys any earlier panel, so each call replaces the previous
 * one. It also attaches a TTL component with an ageLimit of 15.
 */
using UnityEngine;

public class ScoreReportingOnGUIBox : MonoBehaviour
{
	static ScoreReportingOnGUIBox lastInstance;
	
	public static ScoreReportingOnGUIBox Create()
	{
		if (lastInstance)
		{
			var temp = lastInstance;
			lastInstance = null;
			Destroy(temp.gameObject);
		}
		var o = new GameObject(typeof(ScoreReportingOnGUIBox).Name+".Create();").AddComponent<ScoreReportingOnGUIBox>();
		{
			var ttl = o.gameObject.AddComponent<TTL>();
			ttl.ageLimit = 15f;
		}
		lastInstance = o;
		return o;
	}
	
	void OnGUI()
	{
		float minAxis = MR.MINAXIS;
		// The panel is 30% of MR.MINAXIS wide and 60% of that width tall, e.g. 1000 gives a 300 by
		// 180 box anchored to the bottom edge.
		float lwidth = minAxis * 0.3f;
		float lheight = lwidth * 0.6f;
		int fontSize = 10;
		Rect r = new Rect((Screen.width - lwidth) / 2f, Screen.height - lheight, lwidth, lheight);
		
		GUI.color = new Color(0f, 0f, 0f, 0.25f);
		GUI.DrawTexture(r, LAZY.t2d_white32x32);
		// Shrinks the text rect by 1% of MINAXIS on every side, so the labels sit inside the
		// darkened box.
		float tm = MR.MINAXIS * 0.01f;
		r.x += tm;
		r.y += tm;
		r.width -= tm * 2f;
		r.height -= tm * 2f;
		GUI.color = Color.white;
		GUI.Label(r, DSM.ScoreSign1_LEFT.Value, OurStyles.LABELULX(fontSize));
		GUI.Label(r, DSM.ScoreSign1_RIGHT.Value, OurStyles.LABELURX(fontSize));
		
		GUI.Label(r, DSM.ScoreSign1_FOOTER.Value, OurStyles.LABELBCJ(fontSize));
	}	
}
