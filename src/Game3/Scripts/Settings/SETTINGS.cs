/*
 * Holds player options, most of them persisted in PlayerPrefs under string keys, plus a few values
 * kept only in memory. Audio levels are stored as preset indices that select from volume tables.
 * Difficulty, fuel, damage and turbulence choices are indices into assets loaded with
 * Resources.LoadAll, and out-of-range values fall back to 0 when read or written.
 * SetTypicallyUsefulBaseCount derives the desired base and fuel counts for a mission from a goal
 * count.
 */
using UnityEngine;
static public class SETTINGS
{
	public static int TimeOfDay;
	public const float DebounceTime = 1f;

	/// <summary>
	/// Each table maps a preset index from 0 to 3 to a volume. Index 0 is silent, which is why the
	/// EnableX properties test for an index above 0.
	/// </summary>
	static float[] BGMVolumes = new float[] { 0f, 0.1f, 0.4f, 1f };
	static float[] ENGVolumes = new float[] { 0f, 0.05f, 0.2f, 1f };
	static float[] SFXVolumes = new float[] { 0f, 0.05f, 0.2f, 1f };
	static float[] VOXVolumes = new float[] { 0f, 0.10f, 0.4f, 1f };

	static string s_BGMValue = "BGMValue";
	static string s_ENGValue = "ENGValue";
	static string s_SFXValue = "SFXValue";
	static string s_VOXValue = "VOXValue";

	const string s_FirstPersonCameraEnabled = "FirstPersonCameraEnabled";

	static string s_EnableEngineTemperature = "EnableEngineTemperature";
	static string s_WeatherWindStrength = "WeatherWindStrength";
	static string s_ControlSensitivity = "ControlSensitivity";
	
	static string s_FlipHorizontalAxis = "FlipHorizontalAxis";
	static string s_FlipVerticalAxis = "FlipVerticalAxis";
	static string s_InvertPitchAxis = "InvertPitchAxis";

	static string s_FreestyleDifficulty = "FreestyleDifficulty";
	static string s_FreestyleFuelConfig = "FreestyleFuelConfig";
	static string s_FreestyleDamageConfig = "FreestyleDamageConfig";
	
	/// <summary>
	/// These are the counts FreestyleGoalCountIndex selects from; the default index 1 gives 3.
	/// </summary>
	readonly static int[] FreestyleGoalCounts = new int[] { 1, 3, 5, 10, 26, 100 };
	static string s_FreestyleGoalCountIndex = "FreestyleGoalCountIndex";

	static string s_ManuallyEnabledAltitudeHoldAutomaticMode = "ManuallyEnabledAltitudeHoldAutomaticMode";
	
	
	/// <summary>
	/// This matches the four entries in each volume table.
	/// </summary>
	public const int MaxAudioLevelPresets = 4;

	static public bool FirstPersonCameraEnabled
	{
		get
		{
			return UnityEngine.PlayerPrefs.GetInt(s_FirstPersonCameraEnabled, 0) != 0;
		}
		set
		{
			UnityEngine.PlayerPrefs.SetInt(s_FirstPersonCameraEnabled,value?1:0);
		}
	}
		
	public static float BGMVolume
	{
		get
		{
			// Looks up the clamped preset index, e.g. index 2 gives 0.4.
			if (BGMValue >= 0 && BGMValue <= BGMVolumes.Length)
			{
				return BGMVolumes[BGMValue];
			}
			return 1f;
		}
	}

	public static float ENGVolume
	{
		get
		{
			if (ENGValue >= 0 && ENGValue <= ENGVolumes.Length)
			{
				return ENGVolumes[ENGValue];
			}
			return 1f;
		}
	}
	
	public static float SFXVolume
	{
		get
		{
			if (SFXValue >= 0 && SFXValue <= SFXVolumes.Length)
			{
				return SFXVolumes[SFXValue];
			}
			return 1f;
		}
	}

	public static float VOXVolume
	{
		get
		{
			if (VOXValue >= 0 && VOXValue <= VOXVolumes.Length)
			{
				return VOXVolumes[VOXValue];
			}
			return 1f;
		}
	}
	
	public static int BGMValue
	{
		get
		{
			// Defaults to preset 1 when nothing is saved; stored values outside the table are
			// clamped to its first or last entry.
			int r = UnityEngine.PlayerPrefs.GetInt(s_BGMValue, 1);
			if (r < 0)
			{
				r = 0;
			}
			if (r > BGMVolumes.Length - 1)
			{
				r = BGMVolumes.Length - 1;
			}
			return r;
		}
		set
		{
			int v = value;
			// Stepping past the last preset wraps to 0, so incrementing cycles from max back to
			// silent; negative values are stored as given and clamped on read.
			if (v >= BGMVolumes.Length)
			{
				v = 0;
			}
			UnityEngine.PlayerPrefs.SetInt(s_BGMValue,v);    
		}
	}
	
	public static int ENGValue
	{
		get
		{
			int r = UnityEngine.PlayerPrefs.GetInt(s_ENGValue, 1);
			if (r < 0)
			{
				r = 0;
			}
			if (r> ENGVolumes.Length - 1)
			{
				r = ENGVolumes.Length - 1;
			}
			return r;
		}
		set
		{
			int v = value;
			if (v >= ENGVolumes.Length)
			{
				v = 0;
			}
			UnityEngine.PlayerPrefs.SetInt(s_ENGValue,v);    
		}
	}

	public static int SFXValue
	{
		get
		{
			// SFX defaults to preset 2, which is 0.2.
			int r = UnityEngine.PlayerPrefs.GetInt(s_SFXValue, 2);
			if (r < 0)
			{
				r = 0;
			}
			if (r > SFXVolumes.Length - 1)
			{
				r = SFXVolumes.Length - 1;
			}
			return r;
		}
		set
		{
			int v = value;
			if (v >= SFXVolumes.Length)
			{
				v = 0;
			}
			UnityEngine.PlayerPrefs.SetInt(s_SFXValue,v);    
		}
	}

	public static int VOXValue
	{
		get
		{
			// VOX defaults to preset 2, which is 0.4.
			int r = UnityEngine.PlayerPrefs.GetInt(s_VOXValue, 2);
			if (r < 0)
			{
				r = 0;
			}
			if (r > VOXVolumes.Length - 1)
			{
				r = VOXVolumes.Length - 1;
			}
			return r;
		}
		set
		{
			int v = value;
			if (v >= VOXVolumes.Length)
			{
				v = 0;
			}
			UnityEngine.PlayerPrefs.SetInt(s_VOXValue,v);    
		}
	}

	static public bool EnableBGM
	{
		get
		{
			return BGMValue > 0;
		}
	}
	static public bool EnableENG
	{
		get
		{
			return ENGValue > 0;
		}
	}
	static public bool EnableSFX
	{
		get
		{
			return SFXValue > 0;
		}
	}
	static public bool EnableVOX
	{
		get
		{
			return VOXValue > 0;
		}
	}	

	
	static public bool EnableEngineTemperature
	{
		get
		{
			return UnityEngine.PlayerPrefs.GetInt(s_EnableEngineTemperature, 0) != 0;
		}
		set
		{
			UnityEngine.PlayerPrefs.SetInt(s_EnableEngineTemperature,value?1:0);
		}
	}
	static public WeatherWindStrength WindStrength
	{
		get
		{
			// The stored int is cast back without a range check; the setter maps values below 0 or
			// 5 and above to 0.
			return (WeatherWindStrength)UnityEngine.PlayerPrefs.GetInt(s_WeatherWindStrength,0);
		}
		set
		{
			int ivalue = (int)value;
			if (ivalue < 0)
			{
				ivalue = 0;
			}
			if (ivalue >= 5)
			{
				ivalue = 0;
			}
			UnityEngine.PlayerPrefs.SetInt(s_WeatherWindStrength,ivalue);
		}
	}
	static public ControlSensitivity ControlSensitivity
	{
		get
		{
			return (ControlSensitivity)UnityEngine.PlayerPrefs.GetInt(s_ControlSensitivity,0);
		}
		set
		{
			int ivalue = (int)value;
			if (ivalue < 0)
			{
				ivalue = 0;
			}
			// There are three sensitivity levels; values of 3 and above wrap to 0.
			if (ivalue >= 3)
			{
				ivalue = 0;
			}
			UnityEngine.PlayerPrefs.SetInt(s_ControlSensitivity,ivalue);
		}
	}

	static public bool FlipHorizontalAxis
	{
		get
		{
			return UnityEngine.PlayerPrefs.GetInt(s_FlipHorizontalAxis, 0) != 0;
		}
		set
		{
			UnityEngine.PlayerPrefs.SetInt(s_FlipHorizontalAxis, value?1:0);
		}
	}
	static public bool FlipVerticalAxis
	{
		get
		{
			return UnityEngine.PlayerPrefs.GetInt(s_FlipVerticalAxis, 0) != 0;
		}
		set
		{
			UnityEngine.PlayerPrefs.SetInt(s_FlipVerticalAxis,value?1:0);
		}
	}
	static public bool InvertPitchAxis
	{
		get
		{
			return UnityEngine.PlayerPrefs.GetInt(s_InvertPitchAxis, 0) != 0;
		}
		set
		{
			UnityEngine.PlayerPrefs.SetInt(s_InvertPitchAxis, value?1:0);
		}
	}	

	/// <summary>
	/// Every access reloads all assets in the folder, and the indices follow the order LoadAll
	/// returns them in.
	/// </summary>
	static Game1Difficulty[] AllDifficulties { get { return UnityEngine.Resources.LoadAll<Game1Difficulty>("Game1/Difficulties/"); } }
	public static int MAX_GAME1_DIFFICULTIES { get { return AllDifficulties.Length; } }
	public static string FreestyleDifficultyDescription(int which)
	{
		if (which < 0) { which = 0; }
		// An out-of-range index falls back to the first difficulty.
		if (which >= MAX_GAME1_DIFFICULTIES) { which = 0; }
		return AllDifficulties[which].Description;
	}

	public static Game1Difficulty CurrentFreestyleDifficulty
	{
		get
		{
			return AllDifficulties[FreestyleDifficulty];
		}
	}	
	public static int FreestyleDifficulty
	{
		get { int r = UnityEngine.PlayerPrefs.GetInt(s_FreestyleDifficulty, 0);
			if (r < 0) { r = 0; }
			// The getter checks the index against the asset count, while the setter stores any
			// value.
			if (r >= MAX_GAME1_DIFFICULTIES) { r = 0; }
			return r; }
		set { UnityEngine.PlayerPrefs.SetInt(s_FreestyleDifficulty, value); }
	}	
	
	static Game1FuelConfig[] _AllFuelConfigs;
	static Game1FuelConfig[] AllFuelConfigs
	{
		get
		{
			// The configs are loaded once, cached, and sorted by MaxFuelQuantity in ascending
			// order, so index 0 is the smallest tank and stored indices refer to this sorted
			// order.
			if (_AllFuelConfigs == null)
			{
				_AllFuelConfigs = UnityEngine.Resources.LoadAll<Game1FuelConfig>("Game1/FuelConfigs/");
				System.Array.Sort(_AllFuelConfigs, (a, b) => (int)UnityEngine.Mathf.Sign(a.MaxFuelQuantity - b.MaxFuelQuantity));
				for (int i = 0; i < _AllFuelConfigs.Length; i++) { UnityEngine.Debug.Log("i = " + i + " ---> " + _AllFuelConfigs[i].MaxFuelQuantity); }
			}
			return _AllFuelConfigs;
		}
	}
	public static int MAXFUELCONFIGS { get { return AllFuelConfigs.Length; } }

	public static Game1FuelConfig CurrentFuelConfig
	{
		get
		{
			return AllFuelConfigs[FreestyleFuelConfig];
		}
	}
	public static int FreestyleFuelConfig
	{
		get
		{
			// The default of 1 selects the second-smallest fuel capacity.
			int r = UnityEngine.PlayerPrefs.GetInt(s_FreestyleFuelConfig, 1);
			if (r < 0) { r = 0; }
			if (r >= MAXFUELCONFIGS) { r = 0; }
			return r;
		}
		set
		{
			UnityEngine.PlayerPrefs.SetInt(s_FreestyleFuelConfig, value);
		}
	}	

	/// <summary>
	/// Reloaded on every access; each DamageConfigN property reads a fixed position in that array.
	/// </summary>
	static Game1DamageConfig[] AllDamageConfigs { get { return UnityEngine.Resources.LoadAll<Game1DamageConfig>("Game1/DamageConfigs/"); } }
	public const int DamageConfigLevel0 = 0;	public static Game1DamageConfig DamageConfig0 { get { return AllDamageConfigs[0]; } }
	public const int DamageConfigLevel1 = 1;	public static Game1DamageConfig DamageConfig1 { get { return AllDamageConfigs[1]; } }
	public const int DamageConfigLevel2 = 2;	public static Game1DamageConfig DamageConfig2 { get { return AllDamageConfigs[2]; } }
	public const int DamageConfigLevel3 = 3;	public static Game1DamageConfig DamageConfig3 { get { return AllDamageConfigs[3]; } }

	public static int MAX_FREESTYLE_DAMAGE_CONFIGS { get { return AllDamageConfigs.Length; } }
	public static Game1DamageConfig CurrentFreestyleDamageConfig
	{
		get
		{
			return AllDamageConfigs[FreestyleDamageConfig];
		}
	}
	public static int FreestyleDamageConfig
	{
		get
		{
			// Defaults to the second damage config; indices out of range become 0.
			int r = UnityEngine.PlayerPrefs.GetInt(s_FreestyleDamageConfig, 1);
			if (r < 0) { r = 0; }
			if (r >= MAX_FREESTYLE_DAMAGE_CONFIGS) { r = 0; }
			return r;
		}
		set
		{
			UnityEngine.PlayerPrefs.SetInt(s_FreestyleDamageConfig, value);
		}
	}
	
	public static int MAXGOALCOUNTCONFIGS { get { return FreestyleGoalCounts.Length; } }

	
	public static int FreeStyleGoalCurrentCount
	{
		get
		{
			// Maps the stored index to a goal count, e.g. a stored 3 gives 10.
			return FreestyleGoalCounts[FreestyleGoalCountIndex];
		}
	}
	
	public static int FreestyleGoalCountIndex
	{
		get
		{
			int r = UnityEngine.PlayerPrefs.GetInt(s_FreestyleGoalCountIndex, 1);
			if (r < 0) { r = 0; }
			if (r >= FreestyleGoalCounts.Length) { r = 0; }
			return r;
		}
		set
		{
			UnityEngine.PlayerPrefs.SetInt(s_FreestyleGoalCountIndex, value);
		}
	}

	/// <summary>
	/// Kept in memory only and not saved to PlayerPrefs.
	/// </summary>
	public static bool EnableAltitudeHoldAutomaticMode;

	public static bool ManuallyConfiguredAltitudeHoldAutomaticMode
	{
		get
		{
			// Defaults to enabled when nothing is saved.
			return UnityEngine.PlayerPrefs.GetInt(s_ManuallyEnabledAltitudeHoldAutomaticMode, 1) != 0;
		}
		set
		{
			UnityEngine.PlayerPrefs.SetInt(s_ManuallyEnabledAltitudeHoldAutomaticMode, value ? 1 : 0);
		}
	}

	/// <summary>
	/// Kept in memory only; a read at or above MaxPlayerShipTypes resets the stored value itself to
	/// 0.
	/// </summary>
	static int _playerShipType = 4;
	
	public static int playerShipType
	{
		get
		{
			if (_playerShipType >= MaxPlayerShipTypes)
			{
				_playerShipType = 0;
			}
			return _playerShipType;
		}
		set
		{
			_playerShipType = value;
		}
	}

	public static int	playerShipBodyTexture = 2;

	public static int MaxPlayerShipTypes
	{
		get { return PlayerType1GeometryFactory.CreateGeometryFuncs.Length; }
	}

	public static int CurrentBaseCountDesired { get; private set; }
	public static int CurrentFuelCountDesired { get; private set; }
	
	public static void SetTypicallyUsefulBaseCount(int numBases, int numFuels = -1)
	{
		CurrentBaseCountDesired = numBases;
		if (numFuels < 0)
		{
			// By default there is one fuel site plus one per three bases, with integer division:
			// 10 bases gives 1 + 3 = 4.
			numFuels = 1 + numBases / 3;
		}
		// When the current fuel config refuels everywhere, this overrides even an explicit
		// numFuels: 10 bases gives 15.
		if (Game1.FuelConfig != null && Game1.FuelConfig.RefuelEverywhere)
		{
			numFuels = 3 * numBases / 2;
		}
		CurrentFuelCountDesired = numFuels;
	}
	
	public static void SetFreestyleBaseCountIfFreestyle()
	{
		// Acts only in freestyle mode, where the base count comes from the stored goal count.
		if (jetpack_newgame_choose_mode.Choice == jetpack_newgame_choose_mode.CHOICE_FREESTYLE)
		{
			SetTypicallyUsefulBaseCount(FreeStyleGoalCurrentCount);
		}
	}
	
	
	const string s_ApproachCameraMode = "ApproachCameraMode";
	public static ApproachCameraMode CurrentApproachCameraMode
	{
		get
		{
			return (ApproachCameraMode)UnityEngine.PlayerPrefs.GetInt(s_ApproachCameraMode, 0);
		}
		set
		{
			ApproachCameraMode newMode = value;
			// There are three modes; values of 3 and above are stored as NONE.
			if ((int)newMode >= 3)
			{
				newMode = ApproachCameraMode.NONE;
			}
			UnityEngine.PlayerPrefs.SetInt(s_ApproachCameraMode, (int)newMode);
		}
	}
	public static bool CreateApproachCamera
	{
		get
		{
			return CurrentApproachCameraMode != ApproachCameraMode.NONE;
		}
	}
	
	
	static TurbulenceConfiguration[] AllTurbulences { get { return UnityEngine.Resources.LoadAll<TurbulenceConfiguration>("Game1/Turbulences/"); } }
	public static int MAXTURBULENCES { get { return AllTurbulences.Length; } }
	const string s_CurrentTurbulenceIndex = "CurrentTurbulenceIndex";
	public static int CurrentTurbulenceIndex
	{
		get
		{
			// The getter returns the stored value unchecked, and the setter wraps out-of-range
			// values to 0.
			return UnityEngine.PlayerPrefs.GetInt(s_CurrentTurbulenceIndex, 0);
		}
		set
		{
			int newTurb = value;
			if (newTurb < 0) { newTurb = 0; }
			if (newTurb >= MAXTURBULENCES) { newTurb = 0; }
			UnityEngine.PlayerPrefs.SetInt(s_CurrentTurbulenceIndex, newTurb);
		}
	}

	public static TurbulenceConfiguration CurrentTurbulence
	{
		get
		{
			return AllTurbulences[CurrentTurbulenceIndex];
		}
	}
	public static string CurrentTurbulenceDescription
	{
		get
		{
			return CurrentTurbulence.Description;
		}
	}

	/// <summary>
	/// Kept in memory only.
	/// </summary>
	public static float NeutralPitchForwardTrim = 0f;
}
