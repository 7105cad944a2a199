/*
 * Runs a landing mission whose objectives register themselves through the lazily created singleton
 * I. Start waits until every objective can be reset, marks the mission active, announces the
 * number of bases after a second, starts the timers and resets everything. Update then counts
 * captured objectives each frame and announces changes. Once all objectives have stayed complete
 * for over a second, it reports the score, stops itself and moves to the results scene two seconds
 * later. If the mission is interrupted first, OnMissionInterrupted reports partial progress
 * instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class SpaceFlightMissionManager : MonoBehaviour,IMissionManager
{
    private static SpaceFlightMissionManager _instance;
    float CompletionCountupTimer;
    bool HasBeenCompleted;

    /// <summary>
    /// Adding the component runs Awake at once, so MissionObjectives exists before any AddObjective
    /// call on the returned instance.
    /// </summary>
    public static SpaceFlightMissionManager I {
        get {
            if(!_instance) {
                _instance = new GameObject("SpaceFlightMissionManager.I").AddComponent<SpaceFlightMissionManager>();
            }
            return _instance;

        }
    }

    List<IMissionObjective> MissionObjectives;

    #region IMissionManager implementation
    /// <summary>
    /// Zeroes the mission timer and completion state, then re-arms each objective.
    /// </summary>
    public void ResetAll ()
    {
		STATE.MissionTimer = 0.0f;
        CompletionCountupTimer = 0.0f;
        HasBeenCompleted = false;
        foreach(var c in MissionObjectives) {
            c.ResetYourself();
        }
    }

    /// <summary>
    /// Returns true for an empty list.
    /// </summary>
    bool CanResetAll() {
        foreach(var c in MissionObjectives) {
            if(!c.CanReset()) {
                return false;
            }
        }
        return true;
    }

    public void AddObjective (IMissionObjective mo)
    {
        MissionObjectives.Add(mo);
    }

    public bool IsMissionActive ()
    {
        return MissionActive;
    }

    #endregion

    bool MissionActive;

    IEnumerator Start() {
        MissionActive = false;
        // Polled each frame; for landing sensors this waits until the player is more than 6.5
        // units away horizontally from every one.
        while(!CanResetAll()) {
            yield return null;
        }
        MissionActive = true;
        yield return new WaitForSeconds(1.0f);

        // E.g. three objectives give "LAND ON 3 BASES" and one gives "LAND ON 1 BASE".
        var sm = SlidingMessage.Create(
            string.Format("LAND ON {0} BASE{1}"
                , MissionObjectives.Count
                , MissionObjectives.Count==1 ? string.Empty : "S"
                ));
        sm.SetDwellTime(5.0f);

        Game1.StartMissionTimers();

        // Called after the timers start, so STATE.MissionTimer begins at zero.
        ResetAll();

		STATE.MissionBasesTotal = MissionObjectives.Count;

    }

    void GotoMissionResultsComplete() {
        // A fresh damage config and cleared results are set before the results scene loads with
        // Completed status.
        Game1.DamageConfig = ScriptableObject.CreateInstance<Game1DamageConfig>();
        ResultsCollection.Reset();
        ResultsCollection.status = MissionStatusType.Completed;
        STATE.GotoScene("results",false,false);
    }

    int PreviousCompletionCount;

    void Update() {
        // this is all so we can stop updating after completion has been reached!
        if(HasBeenCompleted) {
            return; // we're done!
        }

        // allok drops to false at any incomplete objective; with an empty list it stays true.
        bool allok=true;
        int ncomplete = 0;
        for(var i=0;i<this.MissionObjectives.Count;i++) {
            var moo = this.MissionObjectives[i];
            if(moo.IsCompleted()) {
                ncomplete ++;
            }
            else {
                allok = false; 
            }
        }
        DSM.SpaceFlightCompletedObjectivesCount.iValue = ncomplete;
        // PreviousCompletionCount starts at 0, so a message appears on every change, including a
        // drop after a reset.
        if(PreviousCompletionCount != ncomplete) {
            SlidingMessage.Create( string.Format("CAPTURED {0} OF {1}!", ncomplete, MissionObjectives.Count));
        }
        PreviousCompletionCount = ncomplete;

        if(allok) {
            this.CompletionCountupTimer += Time.deltaTime;
            // All objectives must stay complete for a continuous second; any frame with one
            // incomplete clears the timer.
            if(this.CompletionCountupTimer>1.0f) {

                CommonStatisticsAccumulator.SetActive(false);

                DSM.SpaceFlightZeroLandingGameResult.Value = "Completed";

                var smk = SlidingMessage.Create( "GOOD JOB!");


                SlidingMessage.Create("TIME:" + Statistics.TimeFormatter( STATE.MissionTimer ));


                // Full completion reports the base count and the elapsed mission time.
                GlobalHighScoreEntry ghs = new GlobalHighScoreEntry( 
                    DSM.SpaceFlightModeID.Value,
                    MissionObjectives.Count,
                    STATE.MissionTimer,
                    0,
                    GetExtraGameInformation()
                );

                GlobalHighScoreTable.ReportScore( ghs );

                HasBeenCompleted = true;
                CallAfterDelay.Create( 2.0f, GotoMissionResultsComplete );
            }
        }
        else {
            CompletionCountupTimer = 0.0f;
        }
    }

    string GetExtraGameInformation() {
        // Builds a slash-separated key:value string, e.g. "Result:Completed/Bases:3/Wind:...",
        // ending with the level ID.
        string s = string.Format("Result:{0}", DSM.SpaceFlightZeroLandingGameResult.Value);
        s += string.Format("/Bases:{0}",MissionObjectives.Count);
        s += string.Format("/Wind:{0}", SETTINGS.WindStrength);
        s += string.Format("/Turb:{0}", SETTINGS.CurrentTurbulenceDescription);
        s += string.Format("/Dist:{0}", Statistics.DistanceFormatter( STATE.MissionOdometer ));
        s += string.Format("/Damage:{0}", STATE.MissionDamage);
        s += string.Format("/FuelBurn:{0}", Statistics.TimeFormatter( STATE.MissionFuelBurn ));
        s += string.Format("/AltHold:{0}", DSM.SpaceFlightAltitudeHold.bValue);
        s += string.Format("/Control:{0}", SpaceFlightControlMargin.Current.Description);
        s += string.Format("/Gravity:{0}", SpaceFlightGravitySetting.Current.ToStringShort());
        s += string.Format("/Level:{0}", DSM.SpaceFlightModeID.Value);
        return s;
    }

    void Awake() {
        this.MissionObjectives = new List<IMissionObjective>();
    }



    void OnMissionInterrupted(Datasack ds) {

        // Ignored after completion or when there are no objectives. With at least one capture, a
        // partial score is reported with zero time and a comment; otherwise a zero-landing event
        // is sent with the death count.
        if(!HasBeenCompleted) {

            if((this.MissionObjectives!=null) && (this.MissionObjectives.Count > 0)) {
                if(DSM.SpaceFlightCompletedObjectivesCount.iValue > 0 ) {
                    GlobalHighScoreEntry ghs = new GlobalHighScoreEntry( 
                        DSM.SpaceFlightModeID.Value, 
                        DSM.SpaceFlightCompletedObjectivesCount.iValue, 
                        0.0f, 
                        0,
                        GetExtraGameInformation()
                    );
                    ghs.Comment = "MissionInterrupted";
                    GlobalHighScoreTable.ReportScore(ghs);
                }
                else {
                    string miss = string.Format( "Deaths:{0}/{1}", Statistics.SpaceFlightModeDeathCounter, GetExtraGameInformation());
                    AppEventHelper.SpaceFlightModeZeroLandingGame(miss);
                }
            }
        }
    }

    void OnEnable() {
        // Subscribed only while enabled, so interruptions are handled only while the manager is
        // active.
        DSM.SpaceFlightNotifyMissionInterrupted.OnChanged += OnMissionInterrupted;
    }
    void OnDisable() {
        DSM.SpaceFlightNotifyMissionInterrupted.OnChanged -= OnMissionInterrupted;
    }
}
