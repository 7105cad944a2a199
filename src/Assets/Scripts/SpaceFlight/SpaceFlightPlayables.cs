/*
 * Builds the spaceflight entries as Game1Playable objects and launches them. SpaceFlightPlayable
 * wraps a scene name in a playable whose NonGame1SetPlayable handler does four things in order: it
 * resets the ship choice, writes the goal count, runs an optional precall and then calls
 * StartSpaceflightGame. Each group builder then adjusts thumbnails, preview flags and goal values,
 * and GetSpaceFlightAllPlayables joins the groups in a fixed order. StartSpaceflightGame stores
 * the same launch delegate as the pause overlay's reset and then runs it. All run-time choices
 * pass through shared static state in DSM and the settings classes rather than through parameters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SpaceFlightPlayables
{
    /// <summary>
    /// Creates a delegate to restart the spaceflight scene
    /// </summary>
    /// <returns></returns>
    static Action MakeSpaceFlightDelegate(Game1Playable g1p) {

        // The action captures g1p and repeats the whole setup on every call. That lets one
        // delegate serve for both the first launch and every later restart.
        return new Action(() =>
        {

            // The result is marked "Reset" and the interruption notice is poked before any scene
            // is loaded, so a restart closes out the previous run first.
            DSM.SpaceFlightZeroLandingGameResult.Value = "Reset";
            DSM.SpaceFlightNotifyMissionInterrupted.Poke();

            // final setup and scene pop
            HighLevelGameModeUtility.SelectSpaceFlight();
            // Keep these two GotoScene calls in this order: the fixed scene "SpaceFlightTest1"
            // with both flags false, then the playable's own scene with both flags true.
            STATE.GotoScene("SpaceFlightTest1", false, false);

            // invisible background - this is needed to provide the seamless cross-fade
            STATE.GotoScene(g1p.SpaceFlightSceneName, true, true);

            // In this file only the heightmap playables set SpaceFlightContentArgument, so the
            // other playables write whatever default Game1Playable carries.
            DSM.SpaceFlightContentArgument.Value = g1p.SpaceFlightContentArgument;

            // this is used for the video autologger.
            DSM.SpaceFlightModeID.Value = g1p.LocalLeaderboardID + "-" + SpaceFlightControlMargin.Current.ToStringShort() + "-" + SpaceFlightGravitySetting.Current.ToStringShort();
        });

    }

    public static void StartSpaceflightGame(Game1Playable g1p) {
        // The one delegate is both stored and invoked, so the first launch and later resets run
        // identical code.
        Action SpaceFlightDelegate = MakeSpaceFlightDelegate(g1p);

        // this makes the ESC-restart do the same, restart this game fresh
        PauseOverlay.ResetDelegate = SpaceFlightDelegate;

        // Use the pause overlay to provide optional requested assists.
        PauseOverlay.ExtraStuffToCreate = new Action<GameObject>((GameObject overlay) =>
        {
            // These three assist toggles are added each time the overlay callback runs on a newly
            // created overlay object.
            overlay.AddComponent<ToggleSpaceflightCameras>();
            overlay.AddComponent<ToggleSpaceFlightEGPWS>();
            overlay.AddComponent<ToggleSpaceflightStabilityAugmentation>();
        });

        // kick it off
        SpaceFlightDelegate();
    }


    /// <summary>
    /// When a spaceflight playable is created, it will have minimal information.  SpaceFlightPlayable
    /// will tailor suitable reasonable defaults for spaceflight playables.
    /// </summary>
    /// <returns></returns>
    public static Game1Playable SpaceFlightPlayable(string DisplayedName, string SceneName, int goalCount=0, Action Precall=null)
    {
        Game1Playable ret = new Game1Playable(DisplayedName, null, null);

        // The launch delegate loads this scene second, after the fixed scene.
        ret.SpaceFlightSceneName = SceneName;

        // Handlers appended later with += run after this whole body returns, including
        // StartSpaceflightGame, because multicast delegates run in the order they were added.
        ret.NonGame1SetPlayable = new Action<Game1Playable>((Game1Playable gp) => {

            DSM.SpaceFlightSelectedPlayerShip.iValue = 0;

            // Each playable's closure holds its own goalCount. The heightmap builder passes 1, 3,
            // 10 or 26, and every other caller relies on the default of 0.
            DSM.SpaceFlightGoalCount.iValue = goalCount;     
            if (Precall != null) {
                // Precall runs before the start, so values it writes, such as the tutorial level
                // index, are already set when the scenes load.
                Precall();
            }
            StartSpaceflightGame(gp);
        });

        // preload this one this it's universal.
        ret.Thumbnail = Resources.Load<Texture2D>("Thumbnails/spaceflight_icon");

        return ret;
    }

    static List<Game1Playable> GetSpaceFlightEasyPlayables()
    {
        List<Game1Playable> ret = new List<Game1Playable>();

        Game1Playable plat = SpaceFlightPlayable("SF Platform","SpaceFlightContent0");
        ret.Add(plat);
        // This replaces the generic icon that SpaceFlightPlayable already loaded.
        plat.Thumbnail = Resources.Load<Texture2D>("Thumbnails/spaceflight_content0");

        Game1Playable ff = SpaceFlightPlayable("SF Flat Ground", "SpaceFlightFlatGround");
        ret.Add(ff);
        ff.Thumbnail = Resources.Load<Texture2D>("Thumbnails/SpaceFlightFlatGround");


        Game1Playable cubes = SpaceFlightPlayable("SF Cube Field", "SpaceFlightContentNewCubes");
        cubes.SetThumbnail("new_cube_field");
        // The Cube Field and Cubes 26 entries share one scene and differ only in the goal count
        // this appended handler writes: 10 here and 26 below. The write lands after the base
        // handler's goalCount of 0 and after StartSpaceflightGame.
        cubes.NonGame1SetPlayable += new Action<Game1Playable>((Game1Playable junk) => {
            DSM.SpaceFlightGoalCount.iValue = 10;
        });
        ret.Add(cubes);

        Game1Playable cube2 = SpaceFlightPlayable("SF Cubes 26", "SpaceFlightContentNewCubes");
        cube2.SetThumbnail("new_cube_field");
        cube2.NonGame1SetPlayable += new Action<Game1Playable>((Game1Playable junk) => {
            DSM.SpaceFlightGoalCount.iValue = 26;
        });
        ret.Add(cube2);


        Game1Playable landscape = SpaceFlightPlayable("SF Crater Hopping", "level_lunar_ground_1");
        landscape.Thumbnail = Resources.Load<Texture2D>("Thumbnails/level_lunar_ground_1");
        ret.Add(landscape);

        Game1Playable flattish = SpaceFlightPlayable("SF Gray Plains", "SpaceFlightContent1");
        flattish.Thumbnail = Resources.Load<Texture2D>("Thumbnails/spaceflight_content1");
        ret.Add(flattish);

        Game1Playable c2 = SpaceFlightPlayable("SF Mars Plains", "SpaceFlightContent2");
        c2.Thumbnail = Resources.Load<Texture2D>("Thumbnails/spaceflight_content2");
        ret.Add(c2);

        Game1Playable simpleSpace = SpaceFlightPlayable("SF Space Port E", "SimpleSpace-Everything");
        simpleSpace.Thumbnail = Resources.Load<Texture2D>("Thumbnails/SimpleSpace-Everything");
        ret.Add(simpleSpace);        

        Game1Playable tronMaze = SpaceFlightPlayable("SF T-Scape", "level_tron_landscape_1");
        tronMaze.Thumbnail = Resources.Load<Texture2D>("Thumbnails/tron_landscape_1");
        tronMaze.IsPreview = true;
        ret.Add(tronMaze);

        Game1Playable airport1 = SpaceFlightPlayable("SF Airport 1", "level_airport1");
        airport1.IsPreview = true;
        ret.Add(airport1);

        Game1Playable performance = SpaceFlightPlayable("SF Perform. Limited", "ztestonly_altitude_performance_limitations");
        performance.IsPreview = true;
        ret.Add(performance);

        return ret;
    }

    /// <summary>
    /// Several entries here write SpaceFlightGoalLimit rather than SpaceFlightGoalCount.
    /// FindPlayerSpawns reads that limit and, when it is positive, cuts the spawn list to limit + 1
    /// entries.
    /// </summary>
    static List<Game1Playable> GetSpaceFlightHardPlayables()
    {
        List<Game1Playable> ret = new List<Game1Playable>();

        Game1Playable slope1 = SpaceFlightPlayable("SF Slope Practice Area", "SlopeLandings1");
        slope1.IsPreview = true;
        ret.Add(slope1);

        Game1Playable simpletown = SpaceFlightPlayable("SF Metro 3", "level_simpletown_demoscene");
        simpletown.SetThumbnail("level_simpletown_demoscene");
        // Metro 3 and Metro 10 use the same scene and differ only in the limit written here.
        simpletown.NonGame1SetPlayable += new Action<Game1Playable>((Game1Playable junk) => {
            DSM.SpaceFlightGoalLimit.iValue = 3;
        });
        simpletown.IsPreview = true;
        simpletown.IsDebugDefault = true;
        ret.Add(simpletown);

        Game1Playable simpletown10 = SpaceFlightPlayable("SF Metro 10", "level_simpletown_demoscene");
        simpletown10.SetThumbnail("level_simpletown_demoscene");
        simpletown10.NonGame1SetPlayable += new Action<Game1Playable>((Game1Playable junk) => {
            DSM.SpaceFlightGoalLimit.iValue = 10;
        });
        simpletown10.IsPreview = true;
        simpletown10.IsDebugDefault = true;
        ret.Add(simpletown10);

        Game1Playable bridgenet = SpaceFlightPlayable("SF Puka Mountain", "landscape_with_holes");
        bridgenet.Thumbnail = Resources.Load<Texture2D>("Thumbnails/puka_mountain");
        bridgenet.IsPreview = true;
        ret.Add(bridgenet);

        Game1Playable valley = SpaceFlightPlayable("SF Valley 1", "SpaceFlightContentValley1");
        valley.Thumbnail = Resources.Load<Texture2D>("Thumbnails/sfvalley1");
        valley.IsPreview = true;
        ret.Add(valley);

        Game1Playable floater1 = SpaceFlightPlayable("SF Floating 1", "floating_island_procedural_1");
        floater1.Thumbnail = Resources.Load<Texture2D>("Thumbnails/floating_island_procedural_1");
        ret.Add(floater1);

        Game1Playable originalCubes = SpaceFlightPlayable("SF Original Cubes", "SpaceFlightContentOriginalCubes");
        originalCubes.SetThumbnail("original_cubes");
        originalCubes.IsPreview = true;
        ret.Add(originalCubes);

        Game1Playable massifs = SpaceFlightPlayable("SF Pillar Massifs", "SpaceFlightPillarMassifs");
        massifs.IsPreview = true;
        ret.Add(massifs);

        Game1Playable aw1 = SpaceFlightPlayable("SF Abstract 1", "SpaceFlightContent_AxeyWorks_Abstract");
        aw1.SetThumbnail("aw_abstract");
        aw1.NonGame1SetPlayable += new Action<Game1Playable>((Game1Playable junk) => {
            DSM.SpaceFlightGoalLimit.iValue = 10;
        });
        aw1.IsPreview = true;
        ret.Add(aw1);

        return ret;
    }

    /// <summary>
    /// returns a list of all the Game1Playables.
    /// </summary>
    /// <returns></returns>
    public static List<Game1Playable> GetSpaceFlightAllPlayables()
    {
        // The result order is tutorial, racing, easy, hard, heightmap. Each builder creates fresh
        // objects on every call.
        List<Game1Playable> ret = new List<Game1Playable>();
        ret.AddRange(GetSpaceFlightTutorialPlayables());
        ret.AddRange(GetSpaceFlightRacingPlayables());
        ret.AddRange(GetSpaceFlightEasyPlayables());
        ret.AddRange(GetSpaceFlightHardPlayables());
        ret.AddRange(GetSpaceFlightHeightmapPlayables());
        return ret;
    }


    /// <summary>
    /// Each index pairs a goal count with BaseCountsPreview at the same index, so the two arrays
    /// must stay the same length. ThumbnailPerBase is picked by index % 2, so counts 1 and 10 get
    /// "hmheightmap" and counts 3 and 26 get "heightmap_steppes1".
    /// </summary>
    static int[] BaseCountsToCreate = new int[] { 1, 3, 10, 26 };
    static bool[] BaseCountsPreview = new bool[] { true, false, false, true };
    static string[] ThumbnailPerBase = new string[] { "hmheightmap", "heightmap_steppes1" };

    /// <summary>
    /// The array holds pairs of content argument and label. The builder loop steps by 2, so the
    /// length must stay even. Three pairs times four counts gives 12 playables.
    /// </summary>
    static string[] SpaceFlightContentArgumentArray = new string[] { 
        "flattish", "SF Flattish" ,
        "heightmap", "SF Heightmap" ,
        "steppes", "SF Steppes",
    };


    static List<Game1Playable> GetSpaceFlightHeightmapPlayables()
    { 
        List<Game1Playable> ret = new List<Game1Playable>();
        for (int archetypei = 0; archetypei < SpaceFlightContentArgumentArray.Length; archetypei += 2)
        {
            // Despite its name, this holds the first item of each pair, such as "steppes". It
            // becomes SpaceFlightContentArgument, not a thumbnail.
            string backgroundThumbnail = SpaceFlightContentArgumentArray[archetypei];
            string mainlabel = SpaceFlightContentArgumentArray[archetypei + 1];

            for (int baseIndex = 0; baseIndex < BaseCountsToCreate.Length; baseIndex++)
            {
                int basecount = BaseCountsToCreate[baseIndex];
                // For example, archetypei = 4 and baseIndex = 2 give the label "SF Steppes 10", a
                // goal count of 10, the thumbnail "hmheightmap", the content argument "steppes"
                // and IsPreview false. All 12 entries share the SpaceFlightContentHeightmap scene.
                Game1Playable heightmap = SpaceFlightPlayable(mainlabel + " " + basecount.ToString(), "SpaceFlightContentHeightmap", basecount);
                heightmap.Thumbnail = UnityEngine.Resources.Load<UnityEngine.Texture2D>("Thumbnails/" + ThumbnailPerBase[baseIndex % ThumbnailPerBase.Length]);                
                heightmap.SpaceFlightContentArgument = backgroundThumbnail;
                heightmap.IsPreview = BaseCountsPreview[baseIndex];
                ret.Add(heightmap);
            }
        }
        return ret;
    }

    static List<Game1Playable> GetSpaceFlightRacingPlayables()
    {
        List<Game1Playable> ret = new List<Game1Playable>();

        Game1Playable racing1 = SpaceFlightPlayable("SF Racing 1", "SpaceFlightRaceTrack1");
        racing1.IsPreview = true;
        ret.Add(racing1);

        return ret;
    }


    /// <summary>
    /// Use regular gravity, calm wind, etc.
    /// </summary>
    public static void ConfigureTutorialSettings()
    {
        SETTINGS.WindStrength = WeatherWindStrength.CALM;
        SETTINGS.CurrentTurbulenceIndex = 0;
        DSM.SpaceFlightStabilityAugmentationLevel.iValue = 2;

        SpaceFlightControlMargin.SelectTutorialControlMarginSetting();
        SpaceFlightGravitySetting.SelectTutorialGravitySetting();
        SpaceFlightFuelConfig.SelectTutorialFuelConfig();
        SpaceFlightDamageConfig.SelectTutorialDamageConfig();
        SpaceFlightEngineMode.SelectTutorialEngineMode();
        SpaceFlightFuelConfig.SelectTutorialFuelConfig();
        SpaceFlightDarkNightMode.SelectTutorial();
    }

    /// <summary>
    /// Four entries share one scene and differ only in the level index their precall writes.
    /// </summary>
    public static List<Game1Playable> GetSpaceFlightTutorialPlayables()
    {
        List<Game1Playable> ret = new List<Game1Playable>();

        int tutorialLimit = 4;

        for (int i = 0; i < tutorialLimit; i++)
        {
            // capture the i for the lambda
            int tempI = i;

            // The label is one-based and the level index zero-based. For example, i = 2 gives "SF
            // Tutorial A-3" with LevelControl 2.
            Game1Playable tut = SpaceFlightPlayable("SF Tutorial A-" + (tempI+1).ToString(), "SpaceFlightContentTutorial1",0,() => {
                DSM.SpaceFlightTutorial1.LevelControl.iValue = tempI;
            });       
            tut.Thumbnail = UnityEngine.Resources.Load<UnityEngine.Texture2D>("Thumbnails/spaceflight_tutorial1");

            tut.SkipGameIntro = true;
            tut.SkipGameResults = true;            

            ret.Add(tut);
        }

        return ret;

    }

}
