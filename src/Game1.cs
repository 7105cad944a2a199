/*
 * Holds a game session's global state in static fields and connects the steps of a mission. The
 * mode in jetpack_newgame_choose_mode.Choice picks a Preconfigure method. That method loads
 * playmode, camera, difficulty and fuel assets from Resources and sets wind, turbulence and base
 * sizes. SetNextPlayable queues a Game1Playable, applies that configuration and builds its local
 * high score table. InvokeLevelDelegate runs the playable's level builder and keeps it for
 * restarts. GameOver reports score and time, then opens the results scene. Wind and turbulence are
 * computed when read, and the player wrappers return fallback values when no controller is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Game1
{
    public static Vector3 CurrentDirectionalGoal;
    public static Color CurrentGoalColor;
    /// <summary>
    /// The four control locks are all cleared to false by InitGame at the start of each game.
    /// </summary>
    public static bool DisablePitch;
    public static bool DisablePower;
    public static bool DisableRoll;
    public static bool DisableYaw;
    public static SpawnPointTracker PlayerSpawns;
    /// <summary>
    /// The playable most recently built by InvokeLevelDelegate, replayed by
    /// ReloadPreviousPlayableAndRestartGame.
    /// </summary>
    public static Game1Playable PreviousGame1Playable;
    /// <summary>
    /// The queued playable; InvokeLevelDelegate consumes it and resets it to null.
    /// </summary>
    public static Game1Playable NextGame1Playable;
    /// <summary>
    /// Rebuilt by SetNextPlayable; while it is null, GameOver skips all score reporting.
    /// </summary>
    public static HighScoreLocal HighScoreTable;
    public static Game1Playmode Playmode;
    public static Game1DamageConfig DamageConfig;
    public static Game1Cameramode Cameramode;
    public static Game1FuelConfig FuelConfig;
    /// <summary>
    /// Backing field for Difficulty, filled on first read when empty.
    /// </summary>
    static Game1Difficulty _Difficulty;
    public static PlayerType1Controller pt1c;
    /// <summary>
    /// The GameObject made by SelectSceneToLoad; InitGame clears it.
    /// </summary>
    public static GameObject theLevel;
    /// <summary>
    /// Degrees about the vertical axis, rolled as a whole number in ConfigureCommonStart.
    /// </summary>
    public static float WindHeading;
    /// <summary>
    /// Overwritten on each read of CurrentWind, except in calm wind, where it keeps its last value.
    /// </summary>
    public static float WindVelocity;
    public const float WindToPlayerVelocityAdjustmentFactor = 5.0f;
    /// <summary>
    /// Kept as two separate fields, each created on its own first read by the matching property.
    /// </summary>
    static TurbulenceController turbulenceDisplacement;
    static TurbulenceController turbulenceController;
    public static CapturableBaseSizeType CapturableBaseSize;
    public static FuelingBaseSizeType FuelingBaseSize;

    public static void SetPlayableStub(Action action)
    {
        // Wraps the action in a playable displayed as STUB, so it passes through the same
        // configuration and high score setup as a real mission.
        SetNextPlayable(new Game1Playable("STUB", action, null));
    }

    public static void ClearPendingPlayable()
    {
        // Clearing the previous one as well means a later ReloadPreviousPlayableAndRestartGame
        // queues nothing and leaves HighScoreTable null.
        NextGame1Playable = null;
        PreviousGame1Playable = null;
    }

    public static Texture2D ThumbnailGraphic
    {
        get
        {
            // Only the queued playable is read, so this property and MissionDisplayedName go empty
            // once InvokeLevelDelegate has consumed it.
            if (NextGame1Playable != null)
                return NextGame1Playable.Thumbnail;
            return null;
        }
    }

    public static string MissionDisplayedName
    {
        get
        {
            if (NextGame1Playable != null)
                return NextGame1Playable.DisplayedName;
            return String.Empty;
        }
    }

    public static void SetNextPlayable(Game1Playable g1p)
    {
        // A null playable leaves the displayed mission name as it was.
        if (g1p != null)
            DSM.CurrentMissionName.Value = g1p.DisplayedName;
        
        // Reapplies the current mode's configuration on every queue, which rerolls the wind
        // heading and, in hard and reality modes, the wind strength.
        PreconfigureAppropriately();

        NextGame1Playable = g1p;
        HighScoreTable = null;
        // Replaced on each call, so GameOver reports to the leaderboards of the mission queued
        // most recently.
        if (NextGame1Playable != null)
            HighScoreTable = new HighScoreLocal(NextGame1Playable.LocalLeaderboardID, NextGame1Playable.SocialLeaderboardID);
    }

    public static void ReloadPreviousPlayableAndRestartGame()
    {
        // Going through SetNextPlayable reapplies the configuration and rebuilds the score table,
        // so a restart starts the same mission afresh.
        SetNextPlayable(PreviousGame1Playable);
        STATE.GotoScene("jetpack_newgame");
    }

    public static bool CheckLevelDelegateReady()
    {
        return NextGame1Playable != null;
    }

    public static void InvokeLevelDelegate()
    {
        // With nothing queued, the player is sent back to the new game scene instead of a level
        // being built.
        if (NextGame1Playable == null)
        {
            STATE.GotoScene("jetpack_newgame");
        }
        else
        {
            // If the delegate throws, the next two lines don't run and the playable stays queued.
            NextGame1Playable.LevelCreationDelegate();
            // Moving it to Previous and clearing Next means a second call without a new
            // SetNextPlayable goes to the new game scene.
            PreviousGame1Playable = NextGame1Playable;
            NextGame1Playable = null;
        }
    }

    public static Game1Difficulty Difficulty
    {
        get
        {
            // Unity's null check also treats a destroyed asset as null; the fallback is
            // Difficulty2, the same asset easy mode loads.
            if (_Difficulty == null)
                _Difficulty = Resources.Load<Game1Difficulty>("Game1/Difficulties/Difficulty2");
            return _Difficulty;
        }
        set { _Difficulty = value; }
    }

    public static bool IsRefuelEverywhere()
    {
        if (FuelConfig)
            return FuelConfig.RefuelEverywhere;
        return false;
    }

    public static Vector3 CurrentWind
    {
        get
        {
            // Example: MEDIUM wind with WindHeading 90 turns forward to +X and scales it by 5
            // times 10, giving (50, 0, 0).
            switch (SETTINGS.WindStrength)
            {
                case WeatherWindStrength.LOW:
                    WindVelocity = 3.0f;
                    break;
                case WeatherWindStrength.MEDIUM:
                    WindVelocity = 10.0f;
                    break;
                case WeatherWindStrength.HIGH:
                    WindVelocity = 25.0f;
                    break;
                case WeatherWindStrength.HURRICANE:
                    WindVelocity = 40.0f;
                    break;
                case WeatherWindStrength.CALM:
                // Calm and unlisted strengths return zero before WindVelocity is touched.
                default:
                    return Vector3.zero;
            }
            return Quaternion.Euler(0, WindHeading, 0) * Vector3.forward * WindToPlayerVelocityAdjustmentFactor * WindVelocity;
        }
    }

    public static Vector3 CurrentTurbulenceDisplacement
    {
        get
        {
            // Each controller is made once, from the turbulence setting at its first read;
            // changing SETTINGS.CurrentTurbulence later doesn't rebuild an existing one.
            if (!turbulenceDisplacement)
            {
                turbulenceDisplacement = TurbulenceController.Create(SETTINGS.CurrentTurbulence);
            }
            return turbulenceDisplacement.GetTurbulenceVector();
        }
    }

    public static Vector3 CurrentTurbulenceAttitude
    {
        get
        {
            if (!turbulenceController)
            {
                turbulenceController = TurbulenceController.Create(SETTINGS.CurrentTurbulence);
            }
            return turbulenceController.GetTurbulenceVector();
        }
    }

    public static void InitializeAltitudeHoldAutomaticModeSettings()
    {
        // Playmode must be loaded first, as the Preconfigure methods do, or this dereference
        // throws. A configurable engine manager uses the player's manual choice; otherwise hold
        // mode follows whether the engine manager is available.
        if (Playmode.EngineManagerConfigurable)
        {
            SETTINGS.EnableAltitudeHoldAutomaticMode = SETTINGS.ManuallyConfiguredAltitudeHoldAutomaticMode;
        }
        else
        {
            SETTINGS.EnableAltitudeHoldAutomaticMode = Playmode.EngineManagerAvailable;
        }
    }

    public static void InitGame()
    {
        AUDIO.Purge();

        PlayerSpawns = new SpawnPointTracker();

        DisablePitch = false;
        DisablePower = false;
        DisableRoll = false;
        DisableYaw = false;

        GenericSiteSpawner.InitGame();

        // Dropping these references makes the player wrappers below return their no-player results
        // until pt1c is set again.
        pt1c = null;
        theLevel = null;

        PlayerSpawns.ClearAll();
        ScoreAdvanceTable.ResetBonusesForNextLegOfTravel();

        PauseOverlay.ClearDelegates();
    }

    public static void StartMissionTimers()
    {
        ResultsCollection.Reset();
        STATE.ResetStatistics();
    }

    public static void SetupCommonExternalLoadSettings()
    {
        // External loads run with no wind and unlimited fuel.
        Playmode = Resources.Load<Game1Playmode>("Game1/Playmodes/ExternalLoad");
        ConfigureUnlimitedFuel();
        SETTINGS.WindStrength = WeatherWindStrength.CALM;
    }

    public static void ConfigureCommonHopscotchSettings()
    {
        // Any choice other than practice, easy or hard keeps this config.
        string nameFuelConfig = "Short20s";
        switch (jetpack_newgame_choose_mode.Choice)
        {
            case jetpack_newgame_choose_mode.CHOICE_PRACTICE:
            case jetpack_newgame_choose_mode.CHOICE_EASY:
                nameFuelConfig = "Short40s";
                break;
            case jetpack_newgame_choose_mode.CHOICE_HARD:
                nameFuelConfig = "Short30s";
                break;
        }
        // The asset name is appended to the folder, e.g. Game1/FuelConfigs/Short30s for hard.
        FuelConfig = Resources.Load<Game1FuelConfig>("Game1/FuelConfigs/" + nameFuelConfig);
    }

    public static void GameOver(MissionStatusType status)
    {
        // Without a score table nothing is reported, but the results status and scene change below
        // still happen.
        if (HighScoreTable != null)
        {
            float timeOfMission = STATE.MissionTimer;
            switch (status)
            {
                case MissionStatusType.Completed:
                    break;
                case MissionStatusType.Abandoned:
                case MissionStatusType.Failed:
                case MissionStatusType.Perished:
                case MissionStatusType.FuelExhausted:
                    // A time of -1 marks a mission that wasn't completed; statuses not listed here
                    // keep the real timer value.
                    timeOfMission = -1.0f;
                    break;
            }

            string displayedNameForGHST = DSM.CurrentMissionName.Value;
            // When the mode shouldn't report high scores, the global entry is still sent, but
            // under a fixed name instead of the mission name.
            if (!jetpack_newgame_choose_mode.ShouldReportHighScores())
                displayedNameForGHST = "FREESTYLE/UNREPORTED";

            GlobalHighScoreEntry g1hse = new GlobalHighScoreEntry(displayedNameForGHST, STATE.MissionScore, timeOfMission, 0, null);
            // Example: 3 of 10 bases in LOW wind gives "Bases:3/10/Wind:LOW/Turb:" followed by the
            // turbulence description.
            g1hse.Extra = String.Format("Bases:{0}/{1}/Wind:{2}/Turb:{3}", STATE.MissionBasesCaptured, STATE.MissionBasesTotal, SETTINGS.WindStrength, SETTINGS.CurrentTurbulence.Description);
            g1hse.Comment = "Status:" + status.ToString();
            GlobalHighScoreTable.ReportScore(g1hse);
            // The local table receives the same time, so incomplete missions pass -1 here too.
            HighScoreTable.ReportBestTimeAndScore(timeOfMission, STATE.MissionScore);
        }

        ResultsCollection.status = status;

        STATE.GotoScene("results");
    }

    public static void ConfigureUnlimitedFuel()
    {
        FuelConfig = Resources.Load<Game1FuelConfig>("Game1/FuelConfigs/Unlimited");
    }

    public static void SelectSceneToLoad(string s)
    {
        theLevel = SceneLoadingStub.Create(s).gameObject;
    }

    #region Player_Control

    public static void SetFullFuel()
    {
        // These wrappers test pt1c with Unity's object check, so a destroyed controller counts as
        // no player.
        if (pt1c)
            pt1c.SetFullFuel();
    }

    public static bool RefuelPlayer()
    {
        if (pt1c)
            return pt1c.Refuel();
        return false;
    }

    public static bool JettisonFuel()
    {
        if (pt1c)
            return pt1c.Jettison();
        return false;
    }

    public static float GetPlayerFuelFraction()
    {
        if (pt1c)
            return pt1c.GetPlayerFuelFraction();
        // With no player the tank reads as full, so Game1Difficulty.EffectiveControlMargin then
        // uses the full-fuel margin.
        return 1.0f;
    }

    public static void PlayerStopAllMotion()
    {
        if (pt1c)
            pt1c.StopAllMotion();
        else
            Debug.LogWarning("Game1.PlayerStopAllMotion(): there is no player!");
    }

    public static void SetPlayerActive(bool active)
    {
        if (pt1c)
            pt1c.gameObject.SetActive(active);
        else
            Debug.LogWarning("Game1.SetPlayerActive( " + active + " ): there is no player!");
    }

    public static void ResetPlayerImmobileWithZeroFuelTimeTimer()
    {
        if (pt1c)
            pt1c.ResetPlayerImmobileWithZeroFuelTimeTimer();
    }

    public static void DisablePlayer()
    {
        // Only the controller component is turned off; the player GameObject stays active, unlike
        // with SetPlayerActive(false).
        if (pt1c)
            pt1c.enabled = false;
    }

    #endregion

    public static void SetStillLoading()
    {
        DSM.Game1StillLoading.iValue = 3;
    }

    static void ConfigureCommonStart()
    {
        // The integer overload of Random.Range excludes its upper bound, so headings run from 0 to
        // 359.
        WindHeading = UnityEngine.Random.Range(0, 360);
        // Medium is the shared default; every mode except freestyle overrides both sizes right
        // after this call.
        CapturableBaseSize = CapturableBaseSizeType.MEDIUM;
        FuelingBaseSize = FuelingBaseSizeType.MEDIUM;
        SETTINGS.SetTypicallyUsefulBaseCount(10, -1);
    }

    public static void PreconfigurePractice()
    {
        // Only practice sets the mode choice itself, so a direct call also switches
        // ConfigureCommonHopscotchSettings and ConfigurePreDelegateCall to practice behaviour.
        jetpack_newgame_choose_mode.Choice = jetpack_newgame_choose_mode.CHOICE_PRACTICE;
        ConfigureCommonStart();
        CapturableBaseSize = CapturableBaseSizeType.LARGE;
        FuelingBaseSize = FuelingBaseSizeType.LARGE;
        Playmode = Resources.Load<Game1Playmode>("Game1/Playmodes/Practice");
        // Damage configs come from SETTINGS rather than Resources, with a different one for each
        // mode.
        DamageConfig = SETTINGS.DamageConfig0;
        Cameramode = Resources.Load<Game1Cameramode>("Game1/CameraModes/Practice");
        Difficulty = Resources.Load<Game1Difficulty>("Game1/Difficulties/Difficulty1");
        ConfigureUnlimitedFuel();
        SETTINGS.WindStrength = WeatherWindStrength.CALM;

        SETTINGS.CurrentTurbulenceIndex = 0;
        SETTINGS.EnableEngineTemperature = false;
    }

    public static void PreconfigureEasy()
    {
        ConfigureCommonStart();
        CapturableBaseSize = CapturableBaseSizeType.LARGE;
        FuelingBaseSize = FuelingBaseSizeType.LARGE;
        Playmode = Resources.Load<Game1Playmode>("Game1/Playmodes/FreeSkiesOriginal");
        DamageConfig = SETTINGS.DamageConfig1;
        Cameramode = Resources.Load<Game1Cameramode>("Game1/CameraModes/AllAvailable");
        Difficulty = Resources.Load<Game1Difficulty>("Game1/Difficulties/Difficulty2");
        FuelConfig = Resources.Load<Game1FuelConfig>("Game1/FuelConfigs/Easy");
        SETTINGS.WindStrength = WeatherWindStrength.CALM;

        SETTINGS.CurrentTurbulenceIndex = 0;
        SETTINGS.EnableEngineTemperature = false;
    }

    public static void PreconfigureHard()
    {
        ConfigureCommonStart();
        CapturableBaseSize = CapturableBaseSizeType.LARGE;
        FuelingBaseSize = FuelingBaseSizeType.LARGE;
        Playmode = Resources.Load<Game1Playmode>("Game1/Playmodes/FreeSkiesOriginal");
        DamageConfig = SETTINGS.DamageConfig2;
        Cameramode = Resources.Load<Game1Cameramode>("Game1/CameraModes/AllAvailable");
        Difficulty = Resources.Load<Game1Difficulty>("Game1/Difficulties/Difficulty4");
        FuelConfig = Resources.Load<Game1FuelConfig>("Game1/FuelConfigs/Hard");
        // Random.Range excludes its upper bound, so calm and low are equally likely.
        WeatherWindStrength[] tripleWS = new WeatherWindStrength[] { WeatherWindStrength.CALM, WeatherWindStrength.LOW };
        SETTINGS.WindStrength = tripleWS[UnityEngine.Random.Range(0, tripleWS.Length)];

        SETTINGS.CurrentTurbulenceIndex = 0;
        SETTINGS.EnableEngineTemperature = false;
    }

    public static void PreconfigureReality()
    {
        ConfigureCommonStart();
        CapturableBaseSize = CapturableBaseSizeType.RANDOM_SMALLISH;
        FuelingBaseSize = FuelingBaseSizeType.RANDOM_SMALLISH;
        Playmode = Resources.Load<Game1Playmode>("Game1/Playmodes/Reality");
        DamageConfig = SETTINGS.DamageConfig3;
        Cameramode = Resources.Load<Game1Cameramode>("Game1/CameraModes/Reality");
        Difficulty = Resources.Load<Game1Difficulty>("Game1/Difficulties/Difficulty7");
        FuelConfig = Resources.Load<Game1FuelConfig>("Game1/FuelConfigs/Reality");
        // Low, medium and high wind each have a one-in-three chance.
        WeatherWindStrength[] tripleWS = new WeatherWindStrength[] { WeatherWindStrength.LOW, WeatherWindStrength.MEDIUM, WeatherWindStrength.HIGH };
        SETTINGS.WindStrength = tripleWS[UnityEngine.Random.Range(0, tripleWS.Length)];

        SETTINGS.CurrentTurbulenceIndex = 0; // Turb0
        SETTINGS.CurrentTurbulenceIndex = 3; // Turb3 - AUD-32
        // Reality is the only preset that sets this to true; space inherits it through
        // PreconfigureReality.
        SETTINGS.EnableEngineTemperature = true;
    }

    public static void PreconfigureSpace()
    {
        // Saved before PreconfigureReality, which rerolls wind and sets turbulence, and restored
        // after it. Space keeps the earlier wind and turbulence and takes everything else from
        // reality.
        WeatherWindStrength oldWindStrength = SETTINGS.WindStrength;
        int oldTurbulenceIdx = SETTINGS.CurrentTurbulenceIndex;

        PreconfigureReality();

        DSM.SpaceFlightDisplayedPlayerShip.iValue = 0;
        SETTINGS.WindStrength = oldWindStrength;
        SETTINGS.CurrentTurbulenceIndex = oldTurbulenceIdx;
    }

    public static void PreconfigureFreestyle()
    {
        ConfigureCommonStart();

        Playmode = Resources.Load<Game1Playmode>("Game1/Playmodes/Freestyle");
        // Instantiate makes copies, so changes to these objects leave the loaded assets alone.
        // Wind, turbulence and engine temperature stay as they were, and base sizes stay medium.
        Playmode = UnityEngine.Object.Instantiate(Playmode);
        DamageConfig = SETTINGS.CurrentFreestyleDamageConfig;

        Cameramode = Resources.Load<Game1Cameramode>("Game1/CameraModes/Freestyle");
        Cameramode = UnityEngine.Object.Instantiate(Cameramode);
 
        Difficulty = Resources.Load<Game1Difficulty>("Game1/Difficulties/Difficulty2");
        Difficulty = UnityEngine.Object.Instantiate(Difficulty);
 
        FuelConfig = Resources.Load<Game1FuelConfig>("Game1/FuelConfigs/Reality");
        FuelConfig = UnityEngine.Object.Instantiate(FuelConfig);
    }

    public static void PreconfigureFastSpinupCurrentScene()
    {
        // Uses easy settings whatever mode is chosen.
        PreconfigureEasy();
    }

    public static void PreconfigureAppropriately()
    {
        switch(jetpack_newgame_choose_mode.Choice)
        {
            case jetpack_newgame_choose_mode.CHOICE_PRACTICE:
                PreconfigurePractice();
                break;
            case jetpack_newgame_choose_mode.CHOICE_EASY:
            // Any unrecognised choice falls back to easy settings.
            default:    // set FreeSkies params
                PreconfigureEasy();
                break;
            case jetpack_newgame_choose_mode.CHOICE_HARD:
                PreconfigureHard();
                break;
            case jetpack_newgame_choose_mode.CHOICE_REALITY:
                PreconfigureReality();
                break;
            case jetpack_newgame_choose_mode.CHOICE_SPACE:
                PreconfigureSpace();
                break;
            case jetpack_newgame_choose_mode.CHOICE_FREESTYLE:
                PreconfigureFreestyle();
                break;
        }
    }

    static void PostconfigureFreestyle()
    {
        // Replaces the copies made in PreconfigureFreestyle with the objects held by SETTINGS.
        Difficulty = SETTINGS.CurrentFreestyleDifficulty;
        FuelConfig = SETTINGS.CurrentFuelConfig;
    }

    public static void ConfigurePreDelegateCall()
    {
        // Every choice except freestyle does nothing here.
        switch(jetpack_newgame_choose_mode.Choice)
        {
            case jetpack_newgame_choose_mode.CHOICE_PRACTICE:
            case jetpack_newgame_choose_mode.CHOICE_EASY:
            default:
            case jetpack_newgame_choose_mode.CHOICE_HARD:
            case jetpack_newgame_choose_mode.CHOICE_REALITY:
            case jetpack_newgame_choose_mode.CHOICE_SPACE:
                break;
            case jetpack_newgame_choose_mode.CHOICE_FREESTYLE:
                PostconfigureFreestyle();
                break;
        }
    }
}
