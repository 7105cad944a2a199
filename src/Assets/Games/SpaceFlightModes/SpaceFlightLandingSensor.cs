/*
 * Builds a landing target on the ground and marks it captured once the player lands close enough.
 * Create grounds the sensor, optionally spawns a base model there, and attaches a torus whose
 * indicator shows the state. It then registers the sensor with the mission manager and the radar.
 * Update watches the player through the supplied delegates, and the mission manager calls
 * ResetYourself to re-arm the sensor and CanReset to learn whether the player has moved away.
 */
using UnityEngine;
using System;

public class SpaceFlightLandingSensor : MonoBehaviour,IMissionObjective
{
    public const float DEFAULT_SPACEFLIGHT_LANDING_RADIUS = 5.5f;
	SpaceFlightLandingSensorState _sensorState;
    float radius;
    Func<Vector3> GetPlayerPosition;
    Func<bool> GetIsLanded;
    ISensorStateIndicator statusIndicator;

    /// <summary>
    /// 6.5 units of horizontal distance.
    /// </summary>
    private const float DistanceRequiredToReset = 65.0f/10.0f;

    #region IMissionObjective implementation

    public bool IsCompleted ()
    {
		return this.sensorState == SpaceFlightLandingSensorState.CAPTURED;
    }

    /// <summary>
    /// Returns false when no position delegate was given.
    /// </summary>
    public bool CanReset() {
        if(GetPlayerPosition!=null) {
            var v = GetPlayerPosition() - this.transform.position;
            v.y = 0.0f;
            if(v.sqrMagnitude>(DistanceRequiredToReset* DistanceRequiredToReset)) {
                return true;
            }
        }
        return false;
    }

    public void ResetYourself ()
    {
		this.sensorState  = SpaceFlightLandingSensorState.READY;
    }

    #endregion

	/// <summary>
	/// The setter pushes each change to the torus indicator, so the state must not be set before
	/// Create assigns statusIndicator.
	/// </summary>
	SpaceFlightLandingSensorState sensorState
	{
		set
		{
			_sensorState = value;
			this.statusIndicator.SetState( _sensorState );
		}
		get
		{
			return _sensorState;
		}
	}


    public static SpaceFlightLandingSensor Create(Vector3 position,Func<Vector3> GetPlayerPosition=null, Func<bool> GetIsLanded=null, float radius=0) {
        // Zero, the default, selects the 5.5 default radius.
        if(radius==0.0f) {
            radius = SpaceFlightLandingSensor.DEFAULT_SPACEFLIGHT_LANDING_RADIUS;
        }

        var sfls = new GameObject("SpaceFlightLandingSensor.Create();").AddComponent<SpaceFlightLandingSensor>();


        GameObject mainbase =null;

        Vector3 vbase =Vector3.zero;
        bool vbasehit = false;
        var spawner = GameObject.FindObjectOfType<SpaceFlightPlayerSpawnLevelWideControl>();
        if(spawner) {
            GameObject vehiclebase = null;
            if(spawner.PossibleBases) {
                vehiclebase = spawner.PossibleBases.PickNextShuffled();
            }
            if(vehiclebase) {
                vbase = position;
                // The base is placed on the ground point found from the requested position and is
                // later parented to the sensor. No base is made when there is no spawner, no base
                // list or no ground hit.
                vbasehit = SpawnUtilities.ProgressiveLiftAndCastDown(ref vbase);
                if(vbasehit) {
                    mainbase = UnityEngine.Object.Instantiate(vehiclebase);
                    if(vbasehit) {
                        mainbase.transform.position = vbase;
                    }
                }
            }
        }

        sfls.GetPlayerPosition = GetPlayerPosition;
        sfls.GetIsLanded = GetIsLanded;

        sfls.radius = radius;

        vbase = position;
        Vector3 grounded;
        // A second cast from the same position places the sensor; on a miss, the sensor stays
        // where the new GameObject started.
        vbasehit = SpawnUtilities.ProgressiveLiftAndCastDown(ref vbase,out grounded);
        if(vbasehit) {
            sfls.transform.position = vbase;
        }
        else {
            Debug.LogWarning("SpaceFlightLandingSensor: did not hit ground!");
        }

        if(mainbase!=null) {
            mainbase.transform.SetParent(sfls.transform);
        }

        var torus = GameObject.Instantiate( Resources.Load<GameObject>("Prefabs/LandingTorus1/LandingTorus1_prefab") );

        torus.transform.SetParent(sfls.transform);
        torus.transform.localPosition = Vector3.zero;
        if(vbasehit) {
            // Tilts the torus to the vector the cast reports, and only when ground was hit.
            torus.transform.up = grounded;             // for slopes
        }

        sfls.statusIndicator = torus.GetComponent<ISensorStateIndicator>();

        // Goes through I, which creates the manager if none exists.
        SpaceFlightMissionManager.I.AddObjective(sfls);

        // The radar blip shows only while the sensor is READY.
        SpaceFlightRadar1.AddBlipTransform(sfls.transform,()=> {
            return sfls.sensorState == SpaceFlightLandingSensorState.READY;
        });

        return sfls;
    }

	void CompleteYourself() {
		this.sensorState = SpaceFlightLandingSensorState.CAPTURED;
        AUDIO.PlayCaptureComplete();
        Statistics.TotalBasesCaptured++;
        STATE.MissionBasesCaptured ++;
        DSM.SpaceFlightNotifyPlayerLanded.Poke();
	}

    void Update() {
        if(this.GetPlayerPosition!=null) {
            // Without a landed delegate, being close enough counts as landed.
            bool isLanded = true;
            if(GetIsLanded!=null) {
                isLanded = GetIsLanded();
            }
            if(isLanded) {
                if(this.sensorState==SpaceFlightLandingSensorState.READY) {
                    var p = GetPlayerPosition() - this.transform.position;
                    // Tripling the vertical offset narrows the zone in height: with radius 5.5 the
                    // player must be within 5.5 horizontally but only about 1.83 vertically.
                    p.y*=3;
                    if(p.sqrMagnitude<=radius*radius) {
                        CompleteYourself();
                    }
                }
            }
        }
    }
}
