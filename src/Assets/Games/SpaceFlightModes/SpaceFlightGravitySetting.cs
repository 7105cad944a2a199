/*
 * Lists the gravity presets stored as assets under a resources folder and tracks which one is
 * selected through an integer held in a shared settings datasack. The preset array is loaded once,
 * sorted by ascending magnitude and cached in a static field, so the stored index means "nth
 * weakest gravity". Stepping up wraps past the strongest back to the weakest, while lookups by
 * index clamp, so an out-of-range stored index still picks a preset.
 */
using UnityEngine;

[CreateAssetMenu]
public class SpaceFlightGravitySetting : ScriptableObject {
	public string Description;   // e.g. "Luna" or "Saturn's moon Titan"
	public float GravityMagnitude;	 // relative to Earth, e.g.  .5f, 1f
	public bool UsableForTutorial;

	/// <summary>
	/// Filled lazily by AvailableGravitySettings and kept for the rest of the session.
	/// </summary>
	static SpaceFlightGravitySetting[] _AvailableGravitySettings;

	/// <summary>
	/// Unity calls Reset in the editor when the asset is created or reset, so new presets start at
	/// Earth gravity.
	/// </summary>
	void Reset() {
		Description = "NONE";
		GravityMagnitude = 1.0f;
	}

	public override string ToString()
	{
		return string.Format ("[SpaceFlightGravitySetting:{0}:{1}g]", Description, GravityMagnitude);
	}

	public string ToStringShort() {
		return string.Format ("[{0}:{1}g]", Description, GravityMagnitude);
	}

	public static Datasack ControllingDatasack {
		get {
			return DSM.Settings.SpaceFlightGravitySetting;
		}
	}

	/// <summary>
	/// Increments, then wraps; e.g. with four presets index 3 becomes 4 and wraps to 0.
	/// </summary>
	public static void AdjustGravitySettingUp() {
		ControllingDatasack.iValue ++;
		ControllingDatasack.iValue = Wrap( ControllingDatasack.iValue);
	}

	public static float CurrentGravitySettingMagnitude {
		get {
			// Clamps without wrapping, so with four presets a stored 4 gives the strongest
			// magnitude here, while Current returns the weakest preset.
			var x = GetAvailableGravitySettings( ControllingDatasack.iValue);
			return x.GravityMagnitude;
		}
	}

	public static int Count {
		get { 
			return AvailableGravitySettings.Length;
		}
	}

	static SpaceFlightGravitySetting[] AvailableGravitySettings {
		get {
			if(_AvailableGravitySettings==null) {
				_AvailableGravitySettings = Resources.LoadAll<SpaceFlightGravitySetting>("SpaceFlightGravitySettings/");
				// Sorting makes index order follow magnitude, e.g. 0.16 before 0.5 before 1.
				System.Array.Sort(_AvailableGravitySettings, (a,b)=>{
					return a.GravityMagnitude.CompareTo(b.GravityMagnitude);
				});
				Debug.Log(string.Format("SpaceFlightGravitySetting: found {0} defined gravity settings.", _AvailableGravitySettings.Length) );
			}
			return _AvailableGravitySettings;
		}
	}

	public static void SelectTutorialGravitySetting() {
		// pick a random one that is usable for the tutorial
		for(int i=0;i<1000;i++) {
			int n = UnityEngine.Random.Range(0,SpaceFlightGravitySetting.Count);
			var x = SpaceFlightGravitySetting.AvailableGravitySettings[n];
			if(x.UsableForTutorial) {
				ControllingDatasack.iValue = n;
				break;
			}
		}
	}

	public static SpaceFlightGravitySetting GetAvailableGravitySettings(int n){
		if(n<0) {
			n=0;
		}
		if(n>=AvailableGravitySettings.Length) {
			n=AvailableGravitySettings.Length -1;
		}
		return AvailableGravitySettings[n];
	}

	/// <summary>
	/// Applies a single wrap: any negative value becomes the last index and any value past the last
	/// becomes 0; e.g. with four presets, -1 gives 3 and 7 gives 0.
	/// </summary>
	public static int Wrap(int x) {
		if(x<0) {
			x = AvailableGravitySettings.Length-1;
		}
		if(x>AvailableGravitySettings.Length-1) {
			x = 0;
		}
		return x;
	}

	public static SpaceFlightGravitySetting Current {
		get {
			// Wrapping before the clamped lookup means an out-of-range value selects the opposite
			// end rather than the nearest one.
			int n = Wrap( ControllingDatasack.iValue );
			return GetAvailableGravitySettings(n);
		}
	}
}
