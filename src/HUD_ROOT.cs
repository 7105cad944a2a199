using UnityEngine;

public class HUD_ROOT : MonoBehaviour
{
	// Gauge position index from which HUD.cs calculates the metrics
	protected int ij;


	// These fields may experience shake effects each frame
	// according to HUD.ShakingOffset set by HUD_TEMP.
	// Those setters and getters take on the arguments of
	// private fields: _r_Gauge and _r_Caption
	private Rect _r_Gauge;
	private Rect _r_Caption;
	/// <summary>
	/// The getter returns a shaken copy while the setter stores the base rect. The offset is
	/// therefore applied fresh each frame and never builds up.
	/// </summary>
	protected Rect r_Gauge
	{
		get
		{
			Rect result = _r_Gauge;
			result.center += HUD.ShakingOffset;
			return result;
		}
		set
		{
			_r_Gauge = value;
		}
	}
	protected Rect r_Caption
	{
		get
		{
			Rect result = _r_Caption;
			result.center += HUD.ShakingOffset;
			return result;
		}
		set
		{
			_r_Caption = value;
		}
	}


	/// <summary>
	/// Built from the shaken rects, so the touch area moves with the shake.
	/// </summary>
	public Rect r_Entire
	{
		get
		{
			return HUD.SuperRect(r_Gauge, r_Caption);
		}
	}




}
