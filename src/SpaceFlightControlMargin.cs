/*
 * An asset type for one control margin setting. Assets are loaded from Resources on first use,
 * sorted by descending ControlMargin, and cached. A Datasack integer selects the active setting,
 * clamped by GetAvailableControlMargins or wrapped by Wrap. EffectiveControlMargin blends toward
 * ControlMarginNoFuel as fuel falls, then passes the value through the altitude limiter.
 */
using System;
using UnityEngine;

[CreateAssetMenu]
public class SpaceFlightControlMargin : ScriptableObject
{
	public string Description;

	public float ControlMargin;

	public float ControlMarginNoFuel;

	public bool UsableForTutorial;

	private static SpaceFlightControlMargin[] _AvailableControlMargins;

	public float EffectiveControlMargin
	{
		get
		{
			float margin = ControlMargin;
			if (SpaceFlightFuelConfig.Current.DoesUseFuel() && SpaceFlightTest1.FuelConsumer)
			{
				SpaceFlightFuelState state = SpaceFlightFuelState.MAXIMUM;
				// The fuel level is the Lerp factor, and Mathf.Lerp clamps it to 0..1. With the
				// defaults of 4 and 2, half fuel gives 3.
				margin = Mathf.Lerp(ControlMarginNoFuel, ControlMargin, SpaceFlightTest1.FuelConsumer.GetFuelLevelAndState(out state));
			}
			AltitudePerformanceLimiter.LerpMeToUnityPowerLevel(ref margin);
			return margin;
		}
	}

	public static Datasack ControllingDatasack
	{
		get
		{
			return DSM.SpaceFlightControlMarginSetting;
		}
	}

	public static float CurrentControlMargin
	{
		get
		{
			// This getter clamps an out-of-range index while Current wraps it; with three entries,
			// -1 gives entry 0 here but entry 2 through Current.
			return GetAvailableControlMargins(ControllingDatasack.iValue).EffectiveControlMargin;
		}
	}

	public static int Count
	{
		get
		{
			return AvailableControlMargins.Length;
		}
	}

	private static SpaceFlightControlMargin[] AvailableControlMargins
	{
		get
		{
			if (_AvailableControlMargins == null)
			{
				_AvailableControlMargins = Resources.LoadAll<SpaceFlightControlMargin>("SpaceFlightControlMargins/");
				// Sorting in descending order makes index 0 the largest margin.
				Array.Sort(_AvailableControlMargins, (SpaceFlightControlMargin a, SpaceFlightControlMargin b) => b.ControlMargin.CompareTo(a.ControlMargin));
				Debug.Log(string.Format("SpaceFlightControlMargin: found {0} defined control margin settings.", _AvailableControlMargins.Length));
			}
			return _AvailableControlMargins;
		}
	}

	public static SpaceFlightControlMargin Current
	{
		get
		{
			int n = Wrap(ControllingDatasack.iValue);
			return GetAvailableControlMargins(n);
		}
	}

	public string ToStringShort()
	{
		return string.Format("[{0}:{1}x]", Description, ControlMargin);
	}

	/// <summary>
	/// Unity calls Reset for editor defaults when the asset is created or reset.
	/// </summary>
	private void Reset()
	{
		Description = "<none>";
		ControlMargin = 2f;
		ControlMarginNoFuel = 4f;
	}

	public static void AdjustControlMarginUp()
	{
		ControllingDatasack.iValue++;
		ControllingDatasack.iValue = Wrap(ControllingDatasack.iValue);
	}

	public static void SelectTutorialControlMarginSetting()
	{
		// Makes up to 1000 random picks; if none is usable for the tutorial, the setting stays
		// unchanged.
		for (int i = 0; i < 1000; i++)
		{
			int n = UnityEngine.Random.Range(0, Count);
			SpaceFlightControlMargin c = AvailableControlMargins[n];
			if (c.UsableForTutorial)
			{
				ControllingDatasack.iValue = n;
				break;
			}
		}
	}

	public static SpaceFlightControlMargin GetAvailableControlMargins(int n)
	{
		if (n < 0)
		{
			n = 0;
		}
		if (n >= AvailableControlMargins.Length)
		{
			n = AvailableControlMargins.Length - 1;
		}
		return AvailableControlMargins[n];
	}

	/// <summary>
	/// With length 3, 3 or 7 wrap to 0 and any negative wraps to 2; only a single step past either
	/// end wraps the way a cycle would.
	/// </summary>
	public static int Wrap(int x)
	{
		if (x < 0)
		{
			x = AvailableControlMargins.Length - 1;
		}
		if (x > AvailableControlMargins.Length - 1)
		{
			x = 0;
		}
		return x;
	}
}
