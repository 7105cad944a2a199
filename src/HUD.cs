/*
 * Static layout for the dial gauges, with every size scaled from `METRICS.MinDimension`. `r_Gauge`
 * maps a packed index to a screen rectangle, and `r_Caption` places a label band under it.
 * `ShakingOffset` is shared per-frame state that the gauge and backdrop drawing code add to their
 * rectangles.
 */
using UnityEngine;

public static class HUD
{

	public const int FontSize = 7;


	private static int gaugesAcross = 3;
	public static void SetGaugesAcross(int n)
	{
		gaugesAcross = n;
	}

	/// <summary>
	/// The tens digit is the column and the units digit is the row. With MinDimension 1000 (size
	/// 100, stride 130, caption 25, inset 10), 3 gauges across and a screen width of 1920, ij 12
	/// gives y = 10 + 2*155 = 320 and x = (1920 - 400)/2 + 130 = 890.
	/// </summary>
	public static Rect r_Gauge(int ij)
	{
		int i = ij / 10;
		int j = ij % 10;

		Rect result = new Rect(0, 0, GaugeSizeSmall, GaugeSizeSmall);
		result.y = GaugeInset + (j * (GaugeStride+GaugeCaption));
		
		float totalGuageWidths = (GaugeStride * gaugesAcross) + GaugeInset;

		float startX = ((float)Screen.width - totalGuageWidths) * 0.5f;

		result.x = startX + (i * GaugeStride);

		return result;
	}
	public static Rect r_Caption(int ij)
	{
		Rect result = r_Gauge(ij);
		result.y += result.height;
		result.height = GaugeCaption;
		return result;
	}


	public static Vector2 ShakingOffset;




	// //////////////////////////////// STATIC HUD METRICS CALCULATION

	public static float NominalBaseFractionSize
	{
		get
		{
			// The smaller 0.08 fraction is used only when `MR.LS` is false and engine temperature
			// is enabled.
			if (!MR.LS && SETTINGS.EnableEngineTemperature)
				return 0.08f;// It is no-man's-land above that, it is not even phablet
			return 0.1f; // gauge instruments occupy 3/30 of the screen
		}
	}

	public static float GaugeSizeSmall
	{
		get
		{
			return
			(METRICS.MinDimension
			* NominalBaseFractionSize);
		}
	}

	public static float GaugeInset
	{
		get
		{
			// Inset from screen edge
			return METRICS.MinDimension * 0.01f;
		}
	}

	public static float GaugeSeparation
	{
		get
		{
			return METRICS.MinDimension * 0.03f;
		}
	}

	public static float GaugeStride
	{
		get
		{
			return GaugeSizeSmall + GaugeSeparation;
		}
	}

	public static float GaugeCaption
	{
		get
		{
			return GaugeSizeSmall / 4f;
		}
	}

	/// <summary>
	/// Grows the first rectangle edge by edge until it covers every later one, producing their
	/// bounding box.
	/// </summary>
	public static Rect SuperRect(params Rect[] inRects)
	{
		if (inRects==null || inRects.Length == 0)
		{
			// Bugcheck return
			return new Rect(0f, 0f, 0f, 0f);
		}

		Rect result = inRects[0];
		
		for (int i = 1; i < inRects.Length; i++)
		{
			if (inRects[i].x < result.x)
			{
				float delta = result.x - inRects[i].x;
				result.x -= delta;
				result.width += delta;
			}
			if (inRects[i].y < result.y)
			{
				float delta = result.y - inRects[i].y;
				result.y -= delta;
				result.height += delta;
			}
			
			if (inRects[i].x + inRects[i].width > result.x + result.width)
			{
				result.width += inRects[i].x + inRects[i].width - (result.x+result.width);
			}
			if (inRects[i].y + inRects[i].height > result.y + result.height)
			{
				result.height += inRects[i].y + inRects[i].height - (result.y+result.height);
			}
		}
		return result;
	}


	public static Rect EntireBackdrop(int gaugeCount)
	{
		// (doing it as a backdrop for now)

		return MR.SR(
			0.25f,
			0f,
			0.5f,
			0.1f);
	}





	
	public static float AngleLowerLeft = 160.0f;
}
