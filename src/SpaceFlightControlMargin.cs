using System;
using System.Runtime.CompilerServices;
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
			float num = this.ControlMargin;
			if (SpaceFlightFuelConfig.Current.DoesUseFuel() && (bool)SpaceFlightTest1.FuelConsumer)
			{
				SpaceFlightFuelState state = SpaceFlightFuelState.MAXIMUM;
				num = Mathf.Lerp(this.ControlMarginNoFuel, this.ControlMargin, SpaceFlightTest1.FuelConsumer.GetFuelLevelAndState(out state));
			}
			AltitudePerformanceLimiter.LerpMeToUnityPowerLevel(ref num);
			return num;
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
			SpaceFlightControlMargin availableControlMargins = GetAvailableControlMargins(ControllingDatasack.iValue);
			return availableControlMargins.EffectiveControlMargin;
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
			int num = Wrap(ControllingDatasack.iValue);
			return GetAvailableControlMargins(num);
		}
	}

	public string ToStringShort()
	{
		return string.Format("[{0}:{1}x]", Description, ControlMargin);
	}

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
		for (int i = 0; i < 1000; i++)
		{
			int num = UnityEngine.Random.Range(0, Count);
			SpaceFlightControlMargin spaceFlightControlMargin = AvailableControlMargins[num];
			if (spaceFlightControlMargin.UsableForTutorial)
			{
				ControllingDatasack.iValue = num;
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
