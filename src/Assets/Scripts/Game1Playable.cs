/*
 * Builds catalogs of playable levels. Each entry pairs a displayed name with a setup delegate, a
 * thumbnail loaded from the Resources "Thumbnails/" folder, and optional leaderboard, preview and
 * intro-text settings. Every catalog method builds new instances on each call, so tagging or
 * clearing fields in one list never touches entries in another. Starting play goes through one
 * static queue: callers discard the old queue, enqueue one or more entries, then
 * StartNextPlayableInQueue dequeues one and hands it to Game1.SetNextPlayable or to the entry's
 * own hook. An empty queue sends the game to the "mainmenu" scene. No setup delegate is invoked in
 * this file; each one only captures the settings and scene calls it will make.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using System.IO;

/// <summary>
/// One selectable level entry. Its fields are public and are set after construction by the tag
/// helpers or by object initializers.
/// </summary>
public class Game1Playable
{
	/// <summary>
	/// Also used as the key for Statistics.IncrementGameStartCount and as LocalLeaderboardID, so
	/// renaming an entry changes both keys.
	/// </summary>
	public string DisplayedName;
	/// <summary>
	/// Captures settings calls, scene selection or direct terrain creation for the level; it is
	/// stored here but never called in this file.
	/// </summary>
	public System.Action LevelCreationDelegate;
	public Texture2D Thumbnail;
	public Texture2D Badge;
	public Rect r_button = new Rect(0,0,0,0);
	/// <summary>
	/// Default intro text. TagLastEntryWithDescription replaces it with a new array that has a
	/// header line prepended.
	/// </summary>
	public string[] GameIntroTextLines = new string[]{"Go fly your jetpack!"};
	/// <summary>
	/// Null or empty means no social leaderboard (see HasLeaderboard); GetAllPlayables sets it to
	/// null on every entry it returns.
	/// </summary>
	public string SocialLeaderboardID;
	/// <summary>
	/// Set by TagLastEntryAsPreview, by a "-" prefix in CreatePlayableFromSceneCommaName, by direct
	/// assignment, or for every entry in GetPlayablesMisc.
	/// </summary>
	public bool IsPreview;
	public bool SkipGameIntro;
	public bool SkipGameResults;
	public string SpaceFlightSceneName;
	public string SpaceFlightContentArgument;
	/// <summary>
	/// Resource name used whenever a thumbnail is missing, both from the constructor and as
	/// SetThumbnail's fallback.
	/// </summary>
	private const string s_DefaultIconResourceName = "default_icon";

	/// <summary>
	/// Callers usually pass Resources.Load results, which come back null for a missing asset, so a
	/// bad thumbnail name quietly falls back to the default icon. For example, "Hopscotch 1" passes
	/// no thumbnail at all and gets "Thumbnails/default_icon".
	/// </summary>
	public Game1Playable(string _DisplayedName, System.Action _LevelCreationDelegate, Texture2D _Thumbnail = null)
	{
		DisplayedName = _DisplayedName;
		LevelCreationDelegate = _LevelCreationDelegate;
		Thumbnail = _Thumbnail;
		if (Thumbnail == null)
		{
			SetThumbnail(s_DefaultIconResourceName);
		}
		// Left null here; a leaderboard is attached only through TagLastEntryWithLeaderboard.
		SocialLeaderboardID = null;
	}

	/// <summary>
	/// Equal to the displayed name, so entries with the same name share a local board.
	/// GetAllPlayables holds two "Clearcut Mesas" entries (the no-count easy set and the freestyle
	/// heightmap set), and both map to one ID.
	/// </summary>
	public string LocalLeaderboardID
	{
		get
		{
			return DisplayedName;
		}
	}

	/// <summary>
	/// Loads "Thumbnails/" + name and falls back to the default icon. If the default icon is also
	/// missing, Thumbnail ends up null.
	/// </summary>
	public void SetThumbnail(string thumbnailResourceName)
	{
		Thumbnail = Resources.Load<Texture2D>(s_ThumbnailDir + thumbnailResourceName);
		if (Thumbnail == null)
		{
			Thumbnail = Resources.Load<Texture2D>(s_ThumbnailDir + s_DefaultIconResourceName);
		}
	}

	/// <summary>
	/// Treats null and "" the same, so setting the ID to an empty string also turns the leaderboard
	/// off.
	/// </summary>
	public bool HasLeaderboard()
	{
		return SocialLeaderboardID != null && SocialLeaderboardID.Length > 0;
	}

	// Sets "Game 1 Play List"
	public void StartThisPlayableOnly()
	{
		// Setting the backing field to null discards anything still queued; the property getter
		// then creates a fresh empty queue, so only this entry is pending.
		_PendingPlayableQueue = null;
		PendingPlayableQueue.Enqueue(this);
		StartNextPlayableInQueue();
	}

	public bool IsDebugDefault = false;
	/// <summary>
	/// When set, starting this entry calls this hook with the entry itself instead of
	/// Game1.SetNextPlayable.
	/// </summary>
	public Action<Game1Playable> NonGame1SetPlayable;

	/// <summary>
	/// Returns true when an entry was dequeued and handed off, and false when the queue was empty
	/// and the main menu was requested instead. The start count is incremented before the handoff,
	/// keyed by the displayed name.
	/// </summary>
	public static bool StartNextPlayableInQueue()
	{
		if (PendingPlayableQueue.Count > 0)
		{
			Game1Playable g1p = PendingPlayableQueue.Dequeue();
			Statistics.IncrementGameStartCount(g1p.DisplayedName);
			if (g1p.NonGame1SetPlayable != null)
			{
				// The closure captures g1p and is stored in results.OverrideReplayButton, so it
				// outlives this call and can start the same entry again. It is also invoked right
				// away to start the entry now.
				results.OverrideReplayButton =
					delegate()
					{
						g1p.NonGame1SetPlayable(g1p);
					}
				;
				results.OverrideReplayButton();
			}
			else
			{
				Game1.SetNextPlayable(g1p);
			}
			return true;
		}
		// Empty-queue path: nothing is dequeued, so no start count is recorded.
		STATE.GotoScene("mainmenu");
		return false;
	}

	/// <summary>
	/// Created lazily. Resetting it to null is how StartThisPlayableOnly and
	/// EnqueueAndStartThesePlayables drop a previous play list.
	/// </summary>
	static Queue<Game1Playable> _PendingPlayableQueue;
	static Queue<Game1Playable> PendingPlayableQueue
	{
		get
		{
			if (_PendingPlayableQueue == null)
			{
				_PendingPlayableQueue = new Queue<Game1Playable>();
			}
			return _PendingPlayableQueue;
		}
	}

	/// <summary>
	/// Replaces the queue with entries from StartingItem to the end, then starts the first one.
	/// With 5 entries and StartingItem 2, indices 2, 3 and 4 are queued, index 2 starts, and 3 and
	/// 4 stay pending. If StartingItem is at or beyond Count, nothing is queued and the main menu
	/// is requested.
	/// </summary>
	public static void EnqueueAndStartThesePlayables(List<Game1Playable> playables, int StartingItem = 0)
	{
		_PendingPlayableQueue = null;
		for (int i=StartingItem; i<playables.Count; i++)
		{
			PendingPlayableQueue.Enqueue(playables[i]);
		}
		StartNextPlayableInQueue();
	}

	/// <summary>
	/// This and the next two tag helpers change only the last element, so each must be called right
	/// after the Add it refers to. An empty list throws ArgumentOutOfRangeException.
	/// </summary>
	static void TagLastEntryWithLeaderboard(List<Game1Playable> theList, string leaderboard_id)
	{
		theList[theList.Count-1].SocialLeaderboardID = leaderboard_id;
	}

	static void TagLastEntryAsPreview(List<Game1Playable> theList)
	{
		theList[theList.Count-1].IsPreview = true;
	}

	static void TagLastEntryWithDescription(List<Game1Playable> theList, string[] textLines)
	{
		// Copies the caller's lines, so the passed array is not modified. {"Find and capture five
		// bases."} becomes {"Mission Description", "Find and capture five bases."}.
		List<string> l = new List<string>(textLines);
		l.Insert(0, "Mission Description");
		theList[theList.Count-1].GameIntroTextLines = l.ToArray();
	}

	/// <summary>
	/// Practice catalog: tutorial entries from ftue, then the compact cube level, then a lunar
	/// entry named "Lunar Practice".
	/// </summary>
	public static List<Game1Playable> GetPlayablesPractice()
	{
		List<Game1Playable> ThePlayables = new List<Game1Playable>();
		ThePlayables.AddRange(ftue.GetPlayablesTutorial());
		ThePlayables.AddRange(GetPlayablesSmall());
		
		AddInLunarLevel("Lunar Practice", ThePlayables);

		return ThePlayables;
	}

	static List<Game1Playable> GetPlayablesSmall()
	{
		List<Game1Playable> ThePlayables = new List<Game1Playable>();
		// the original 3x3
		ThePlayables.Add(new Game1Playable("Compact Cube Area", 
			delegate()
			{
				// Base count is set before the level is built, inside the delegate, so it takes
				// effect only when the entry's setup runs.
				SETTINGS.SetTypicallyUsefulBaseCount(3, 0);
				Game1.theLevel = MakeTerrainCubesOriginal.Create(
					new MakeTerrainCubesOriginal.Configure
					{
						activeSize = 3,
						cellsSize = 10,
					});
				GuestScenePlayerSpawnPoint gsps = GuestScenePlayerSpawnPoint.CreateWithRandomCircularRegard(Vector3.up * 5, -50f, new Vector2(10, 10));
				gsps.CastToGround = true;
				gsps.gameObject.AddComponent<ForceDisableAltitudeHoldInitially>();
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "flattish_cubes")));
		return ThePlayables;

	}

	/// <summary>
	/// Shared cube configuration (scale 10, 3.5, 10) used by "Uneven Cubes", "Uneven Ground Cubes"
	/// and the shorthop entry. "Uneven Ground Cubes Hard" builds the same configuration inline, so
	/// editing this method does not change that entry.
	/// </summary>
	static void MakeTerrainCubesOriginalConfiguration()
	{
		Game1.theLevel = MakeTerrainCubesOriginal.Create(new MakeTerrainCubesOriginal.Configure{scale = new Vector3(10, 3.5f, 10)});
	}

	/// <summary>
	/// Easy catalog: the five-base variants, then "Lunar Easy 3", then the shorthop entry with a
	/// base count of 3.
	/// </summary>
	public static List<Game1Playable> GetPlayablesEasy()
	{
		List<Game1Playable> ThePlayables = new List<Game1Playable>();
		ThePlayables.AddRange(GetPlayablesEasyFiveBases());

		AddInLunarLevel("Lunar Easy 3", ThePlayables);

		ThePlayables.AddRange(GetPlayablesShorthopsEasy(true, 3));

		return ThePlayables;
	}

	/// <summary>
	/// The suffix gives names such as "Uneven Cubes Five Bases", so these entries get separate
	/// local leaderboards from the no-count variants.
	/// </summary>
	static List<Game1Playable> GetPlayablesEasyFiveBases()
	{
		return GetPlayablesPlayHelper(true, 5, " Five Bases");
	}

	/// <summary>
	/// Empty suffix and no forced count: names are plain, such as "Uneven Cubes", and only the
	/// freestyle base count call applies.
	/// </summary>
	static List<Game1Playable> GetPlayablesEasyNoBaseCount()
	{
		return GetPlayablesPlayHelper(false, 0, string.Empty);
	}

	/// <summary>
	/// Each delegate captures driveBaseCount and count. The count is applied only when
	/// driveBaseCount is true, and SetFreestyleBaseCountIfFreestyle always runs after it. The intro
	/// description text is the same whatever count is passed.
	/// </summary>
	static List<Game1Playable> GetPlayablesPlayHelper(bool driveBaseCount, int count, string countDescription)
	{
		List<Game1Playable> ThePlayables = new List<Game1Playable>();
		// Original Cubes
		ThePlayables.Add(new Game1Playable("Uneven Cubes" + countDescription, 
			delegate()
			{
				if (driveBaseCount)
				{
					SETTINGS.SetTypicallyUsefulBaseCount(count);
				}
				SETTINGS.SetFreestyleBaseCountIfFreestyle();
				MakeTerrainCubesOriginalConfiguration();
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "original_cubes")));
		TagLastEntryWithLeaderboard(ThePlayables, "t:unevengroundcubes");
		TagLastEntryWithDescription(ThePlayables, new string[]{"Find and capture five bases."});

		// Terrain 001
		ThePlayables.Add(new Game1Playable("Clearcut Mesas" + countDescription,
			delegate()
			{
				if (driveBaseCount)
				{
					SETTINGS.SetTypicallyUsefulBaseCount(count);
				}
				SETTINGS.SetFreestyleBaseCountIfFreestyle();
				// Clearcut
				TreeSpawnSettings.ConfigureDensitySparse();
				Game1.SelectSceneToLoad("level_terrain001");
				GenericSiteSpawner.CreateLandingsAndFuel();
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "terrain001")));
		TagLastEntryWithDescription(ThePlayables, new string[]{"Find and capture five bases."});

		// The scene name has no "-" prefix, so CreatePlayableFromSceneCommaName leaves IsPreview
		// false; it is set explicitly on the next lines.
		Game1Playable spse = CreatePlayableFromSceneCommaName("SimpleSpace-Everything", "Space Port E",
			delegate()
			{
				if (driveBaseCount)
				{
					SETTINGS.SetTypicallyUsefulBaseCount(count);
				}
				SETTINGS.SetFreestyleBaseCountIfFreestyle();
				GenericSiteSpawner.CreateLandingsAndFuel();
			});
		spse.IsPreview = true;
		ThePlayables.Add(spse);

		// Gets no countDescription suffix and ignores driveBaseCount, so its name and base
		// handling are the same in both variants.
		Game1Playable butteland = CreatePlayableFromSceneCommaName("level_butteland", "Butte Land", 
			delegate()
			{
				// Runs as the Precall, so the lava flag is set before SelectSceneToLoad is called
				// for the scene.
				DSM.ButtelandHasLava.bValue = false;
				SETTINGS.SetFreestyleBaseCountIfFreestyle();
			});
		// Replaces the thumbnail that was loaded from the scene name.
		butteland.SetThumbnail("level_butteland_land");
		ThePlayables.Add(butteland);
		TagLastEntryWithLeaderboard(ThePlayables, "t:buttelandland");

		// Heightmap #1
		ThePlayables.Add(new Game1Playable("Flattish Land" + countDescription, 
			delegate()
			{
				if (driveBaseCount)
				{
					SETTINGS.SetTypicallyUsefulBaseCount(count);
				}
				SETTINGS.SetFreestyleBaseCountIfFreestyle();
				// Flattish and Lumpy Land differ only in this argument (0.1 vs 0.3). The hard list
				// reuses the call with 0.3 and 0.6.
				HeightMapLevelController.DoHeightmapFlattish(0.1f);
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "hmheightmap")));
		// Heightmap #2
		ThePlayables.Add(new Game1Playable("Lumpy Land" + countDescription, 
			delegate()
			{
				if (driveBaseCount)
				{
					SETTINGS.SetTypicallyUsefulBaseCount(count);
				}
				SETTINGS.SetFreestyleBaseCountIfFreestyle();
				HeightMapLevelController.DoHeightmapFlattish(0.3f);
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "hmheightmap")));

		return ThePlayables;
	}
	
	/// <summary>
	/// Hard catalog. Most entries force ten bases; the desert and lava entries instead use the
	/// freestyle count or no count call.
	/// </summary>
	public static List<Game1Playable> GetPlayablesHard()
	{
		List<Game1Playable> ThePlayables = new List<Game1Playable>();

		ThePlayables.Add(new Game1Playable("Desert Tanks Base Hard", 
			delegate()
			{
				Game1.SelectSceneToLoad("UnityTanksProject-CompleteMainScene-Doubled");
				SETTINGS.SetFreestyleBaseCountIfFreestyle();
				GenericSiteSpawner.CreateLandingsAndFuel();
		},
		Resources.Load<Texture2D>(s_ThumbnailDir + "desert_tanks_base")));

		AddInLunarLevel("Lunar Hard 3", ThePlayables);

		Game1Playable butteland = CreatePlayableFromSceneCommaName("level_butteland", "Butte Lava", 
			delegate()
			{
				DSM.ButtelandHasLava.bValue = true;

			});
		butteland.SetThumbnail("level_butteland_lava");
		ThePlayables.Add(butteland);
		TagLastEntryWithLeaderboard(ThePlayables, "t:hardbuttelandlava");

		ThePlayables.Add(new Game1Playable("Rolling Hills Ten", 
			delegate()
			{
				SETTINGS.SetTypicallyUsefulBaseCount(10);
				HeightMapLevelController.DoHeightmapFlattish(0.3f);
		},
		Resources.Load<Texture2D>(s_ThumbnailDir + "hmheightmap")));

		ThePlayables.Add(new Game1Playable("Rolling Mountains Ten", 
			delegate()
			{
				SETTINGS.SetTypicallyUsefulBaseCount(10);
				HeightMapLevelController.DoHeightmapFlattish(0.6f);
		},
		Resources.Load<Texture2D>(s_ThumbnailDir + "hmheightmap")));
		// Precall sets the base count before the scene is selected; Postcall creates landings and
		// fuel after it.
		ThePlayables.Add(
			CreatePlayableFromSceneCommaName("level_simpletown_demoscene", "Metropolis Toon Town Hard", 
				delegate()
				{
					SETTINGS.SetTypicallyUsefulBaseCount(10);
				},
				delegate()
				{
					GenericSiteSpawner.CreateLandingsAndFuel();
				})
			);
		// Original Cubes v3.5
		ThePlayables.Add(new Game1Playable("Uneven Ground Cubes Hard", 
			delegate()
			{
				SETTINGS.SetTypicallyUsefulBaseCount(10);
				Game1.theLevel = MakeTerrainCubesOriginal.Create(new MakeTerrainCubesOriginal.Configure{scale = new Vector3(10, 3.5f, 10)});
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "original_cubes")));

		// AngryBots level
		AddAngryBots(ThePlayables);

		return ThePlayables;		
	}

	/// <summary>
	/// Passed as a Postcall, so wind and turbulence are set after the scene is selected.
	/// </summary>
	private static void CalmWindNoTurbulence()
	{
		SETTINGS.WindStrength = WeatherWindStrength.CALM;
		SETTINGS.CurrentTurbulenceIndex = 0;
	}

	/// <summary>
	/// Reality catalog. Most entries have fixed ten-base counts and several carry social
	/// leaderboard IDs.
	/// </summary>
	public static List<Game1Playable> GetPlayablesReality()
	{
		List<Game1Playable> ThePlayables = new List<Game1Playable>();
		// Forest Mesas
		ThePlayables.Add(new Game1Playable("Forest Mesas", 
			delegate()
			{
				SETTINGS.SetTypicallyUsefulBaseCount(10);
				TreeSpawnSettings.ConfigureDensityForest();
				Game1.SelectSceneToLoad("level_terrain001");
				GenericSiteSpawner.CreateLandingsAndFuel();
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "terrain001")));
		TagLastEntryWithLeaderboard(ThePlayables, "t:forestmesas");
		ThePlayables.Add(new Game1Playable("Desert Tanks Base Reality", 
			delegate()
			{
				Game1.SelectSceneToLoad("UnityTanksProject-CompleteMainScene-Doubled");
				SETTINGS.SetFreestyleBaseCountIfFreestyle();
				GenericSiteSpawner.CreateLandingsAndFuel();
		},
		Resources.Load<Texture2D>(s_ThumbnailDir + "desert_tanks_base")));
		TagLastEntryWithLeaderboard(ThePlayables, "t:realitydeserttanksbase");

		AddInLunarLevel("Lunar Reality 3", ThePlayables);

		ThePlayables.Add(new Game1Playable("Heightmap Original Ten", 
			delegate()
			{
				SETTINGS.SetTypicallyUsefulBaseCount(10);
				HeightMapLevelController.DoHeightmapRandomTexture();
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "hmheightmap")));
			TagLastEntryWithLeaderboard(ThePlayables, "t:heightmapten");
		ThePlayables.Add(new Game1Playable("Valley Floor Ten", 
			delegate()
			{
				SETTINGS.SetTypicallyUsefulBaseCount(10);
				HeightMapLevelController.DoHeightmapValleyFloors();
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "hmheightmap")));
		ThePlayables.Add(new Game1Playable("Mesa Verde Ten", 
			delegate()
			{
				SETTINGS.SetTypicallyUsefulBaseCount(10);
				HeightMapLevelController.DoHeightmapMesas();
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "hmheightmap")));
		ThePlayables.Add(new Game1Playable("Steppes Ten", 
			delegate()
			{
				SETTINGS.SetTypicallyUsefulBaseCount(10);
				HeightMapLevelController.DoHeightmapSteppes();
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "heightmap_steppes1")));
		
		ThePlayables.Add(new Game1Playable("Lava Sinkhole", 
			delegate()
			{
				Game1.SelectSceneToLoad("level_lavatube");
				GenericSiteSpawner.CreateLandingsAndFuel();
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "lava_tube")));
		TagLastEntryWithLeaderboard(ThePlayables, "t:lavatube");

		// Simple town
		ThePlayables.Add(
			CreatePlayableFromSceneCommaName("level_simpletown_demoscene", "Metropolis Toon Town", 
				delegate()
				{
					SETTINGS.SetTypicallyUsefulBaseCount(10);
				},
				delegate()
				{
					GenericSiteSpawner.CreateLandingsAndFuel();
				})
			);
		TagLastEntryWithLeaderboard(ThePlayables, "t:simpletown1");

		Game1Playable butteland = CreatePlayableFromSceneCommaName("level_butteland", "Butte Reality", 
			delegate()
			{
				DSM.ButtelandHasLava.bValue = true;

			});
		butteland.SetThumbnail("level_butteland_lava");
		ThePlayables.Add(butteland);
		TagLastEntryWithLeaderboard(ThePlayables, "t:realitybuttelandlava");

		// A null Precall is allowed; the scene delegate checks for it.
		ThePlayables.Add(
			CreatePlayableFromSceneCommaName("level_tunnel_down_1", "Tunnel Down #1",
				null,
				CalmWindNoTurbulence)
			);
		TagLastEntryAsPreview(ThePlayables);
		
		AddAngryBots(ThePlayables);

		return ThePlayables;
	}

	/// <summary>
	/// Appended by both the hard and reality catalogs with the same name, so both entries share one
	/// local leaderboard ID.
	/// </summary>
	static void AddAngryBots(List<Game1Playable> TheList)
	{
		TheList.Add(new Game1Playable("Angry Jetpack", 
			delegate()
			{
				Game1.SelectSceneToLoad("AngryBots");
				GenericSiteSpawner.CreateLandingsAndFuel();
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "angrybots")));
	}

	/// <summary>
	/// Freestyle versions of the heightmap and cube levels: no fixed base count is set, only the
	/// freestyle one.
	/// </summary>
	static List<Game1Playable> GetPlayablesHeightmapFreestyle()
	{
		List<Game1Playable> ThePlayables = new List<Game1Playable>();
		ThePlayables.Add(new Game1Playable("Heightmap", 
			delegate()
			{
				SETTINGS.SetFreestyleBaseCountIfFreestyle();
				HeightMapLevelController.DoHeightmapRandomTexture();
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "hmheightmap")));
			ThePlayables.Add(new Game1Playable("Valley Floor", 
			delegate()
			{
				SETTINGS.SetFreestyleBaseCountIfFreestyle();
				HeightMapLevelController.DoHeightmapValleyFloors();
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "hmheightmap")));
		ThePlayables.Add(new Game1Playable("Mesa Verde", 
			delegate()
			{
				SETTINGS.SetFreestyleBaseCountIfFreestyle();
				HeightMapLevelController.DoHeightmapMesas();
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "hmheightmap")));
		ThePlayables.Add(new Game1Playable("Steppes", 
			delegate()
			{
				SETTINGS.SetFreestyleBaseCountIfFreestyle();
				HeightMapLevelController.DoHeightmapSteppes();
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "heightmap_steppes1")));
		ThePlayables.Add(new Game1Playable("Uneven Ground Cubes", 
			delegate()
			{
				SETTINGS.SetFreestyleBaseCountIfFreestyle();
				MakeTerrainCubesOriginalConfiguration();
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "original_cubes")));
		ThePlayables.Add(new Game1Playable("Clearcut Mesas", 
			delegate()
			{
				SETTINGS.SetFreestyleBaseCountIfFreestyle();
				// clearcut
				TreeSpawnSettings.ConfigureDensitySparse();
				Game1.SelectSceneToLoad("level_terrain001");
				GenericSiteSpawner.CreateLandingsAndFuel();
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "terrain001")));
		return ThePlayables;
	}


	/// <summary>
	/// A const, so its position after the methods that use it makes no difference.
	/// </summary>
	const string s_ThumbnailDir = "Thumbnails/";


	/// <summary>
	/// Full catalog: tutorial, small, hard, no-count easy, freestyle, golf, direct-build and
	/// preview levels, guest scenes and misc, in that order. Each entry is built fresh by its
	/// source method.
	/// </summary>
	public static List<Game1Playable> GetAllPlayables()
	{
		List<Game1Playable> ThePlayables = new List<Game1Playable>();

		ThePlayables.AddRange(ftue.GetPlayablesTutorial());

		ThePlayables.AddRange(GetPlayablesSmall());

		ThePlayables.AddRange(GetPlayablesHard());

		ThePlayables.AddRange(GetPlayablesEasyNoBaseCount());
		
		ThePlayables.AddRange(GetPlayablesHeightmapFreestyle());

		ThePlayables.AddRange(GetPlayablesGolf());

		ThePlayables.Add(new Game1Playable("Trimesh Ocean", 
			delegate()
			{
				// Builds the level directly, with no scene selection. The rest of the delegate
				// adds a pillar, fuel and an air spawn above the origin.
				Game1.theLevel = MakeTerrainLowPolyOcean.Create(50, 5).gameObject;

				LowPolyOceanPlayerInterface.Attach(Game1.theLevel, 50);

				// A default cube is one unit on a side; centered at y 5 with height scale 10, it
				// spans y 0 to 10. Fuel is placed on its top at y 10, and the air spawn is at y 12
				// just above it.
				GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
				go.transform.position = Vector3.up*5;
				go.transform.localScale = new Vector3(2f,10f,2f);

				GenericSiteSpawner.PlaceFuel(null, Vector3.up * 10f);

				Game1.PlayerSpawns.AddAir(Vector3.up * 12f, -1);
			})
		);

		TagLastEntryAsPreview(ThePlayables);

		ThePlayables.Add(new Game1Playable("AW - Demo Scene", 
			delegate()
			{
				Game1.SelectSceneToLoad("AxeyWorks_DemoScene");
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "aw_demo")));

		TagLastEntryAsPreview(ThePlayables);	

		ThePlayables.Add(new Game1Playable("AW - Abstract", 
			delegate()
			{
				Game1.SelectSceneToLoad("AxeyWorks_DemoSceneAbstract");
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "aw_abstract")));

		TagLastEntryAsPreview(ThePlayables);

		ThePlayables.Add(new Game1Playable("AW - Asia", 
			delegate()
			{
				Game1.SelectSceneToLoad("AxeyWorks_DemoSceneAsia");
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "aw_asia")));

		TagLastEntryAsPreview(ThePlayables);

		ThePlayables.Add(new Game1Playable("AW - Desert", 
			delegate()
			{
				Game1.SelectSceneToLoad("AxeyWorks_DemoSceneDesert");
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "aw_desert")));

		TagLastEntryAsPreview(ThePlayables);

		ThePlayables.Add(new Game1Playable("AW - Farm", 
			delegate()
			{
				Game1.SelectSceneToLoad("AxeyWorks_DemoSceneFarm");
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "aw_farm")));

		TagLastEntryAsPreview(ThePlayables);

		ThePlayables.Add(new Game1Playable("External Load",
			delegate()
			{
				Game1.SelectSceneToLoad("ztestonly_external_load");
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "external_load")));
		TagLastEntryAsPreview(ThePlayables);

		ThePlayables.Add(new Game1Playable("One Big Crater",
			delegate()
			{
				Game1.SelectSceneToLoad("level_one_big_crater");
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "one_big_crater")));

		ThePlayables.Add(new Game1Playable("T-Scape 1",
			delegate()
			{
				Game1.SelectSceneToLoad("level_tron_landscape_1");
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "tron_landscape_1")));

		ThePlayables.Add(new Game1Playable("Crater Reentry",
			delegate()
			{
				Game1.SelectSceneToLoad("level_one_big_crater");
				// The inner delegate reads Game1.pt1c when the 0.1 second delay fires, not when
				// this setup runs.
				CallAfterDelay.Create(0.1f,
					delegate()
					{
						PlayerType1Reentry.Create(Game1.pt1c.gameObject);
					});
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "one_big_crater_inject")));

		ThePlayables.Add(new Game1Playable("Hopscotch 1",
			delegate()
			{
				Game1.SelectSceneToLoad("level_hopscotch");
			}));
		TagLastEntryAsPreview(ThePlayables);

		ThePlayables.AddRange(GetPlayablesScenes());
		ThePlayables.AddRange(GetPlayablesMisc());

		// Clears every social ID, including ones set by the hard list, so no entry in this catalog
		// reports HasLeaderboard as true.
		foreach (Game1Playable g1p in ThePlayables)
		{
			g1p.SocialLeaderboardID = null; // overall statistics
		}
		return ThePlayables;
	}

	/// <summary>
	/// Golf catalog. Every entry is tagged as a preview right after it is added.
	/// </summary>
	public static List<Game1Playable> GetPlayablesGolf()
	{
		List<Game1Playable> ThePlayables = new List<Game1Playable>();
		ThePlayables.Add(new Game1Playable("Golf Test #1",
			delegate()
			{
				Game1.SelectSceneToLoad("level_golftest1");
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "golf_director")));
		TagLastEntryAsPreview(ThePlayables);

		ThePlayables.Add(new Game1Playable("Golf Course Director",
			delegate()
			{
				level_golf_game_director.PlayGolf(null);
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "golf_director")));
		TagLastEntryAsPreview(ThePlayables);
		ThePlayables.Add(new Game1Playable("Floating Golf 1",
			delegate()
			{
				Game1.SelectSceneToLoad("level_floating_island_golf");
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "golf_miniature")));
		TagLastEntryAsPreview(ThePlayables);
			ThePlayables.Add(new Game1Playable("Floating Golf 2",
			delegate()
			{
				Game1.SelectSceneToLoad("level_miniature_golf_2");
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "golf_miniature")));
		TagLastEntryAsPreview(ThePlayables);
			ThePlayables.Add(new Game1Playable("Floating Golf 3",
			delegate()
			{
				Game1.SelectSceneToLoad("level_miniature_golf_3");
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "golf_miniature")));
		TagLastEntryAsPreview(ThePlayables);
			ThePlayables.Add(new Game1Playable("Minigolf Golf 4",
			delegate()
			{
				Game1.SelectSceneToLoad("level_miniature_golf_4");
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "golf_miniature")));
		TagLastEntryAsPreview(ThePlayables);
		return ThePlayables;
	}

	/// <summary>
	/// Each call creates a separate entry for the same lunar scene under a new name. Its Precall
	/// sets five bases and then the freestyle count, before scene selection, and creates landings
	/// and fuel afterward.
	/// </summary>
	static void AddInLunarLevel(string displayName, List<Game1Playable> TheList)
	{
		var ret = CreatePlayableFromSceneCommaName("level_lunar_ground_1", displayName,
			delegate()
			{
				SETTINGS.SetTypicallyUsefulBaseCount(5);
				SETTINGS.SetFreestyleBaseCountIfFreestyle();
				GenericSiteSpawner.CreateLandingsAndFuel();
			});
		TheList.Add(ret);
	}

	/// <summary>
	/// Levels are built directly with no thumbnail, so all four use the default icon. The loop at
	/// the end marks every one as a preview.
	/// </summary>
	public static List<Game1Playable> GetPlayablesMisc()
	{
		List<Game1Playable> ThePlayables = new List<Game1Playable>();
		ThePlayables.Add(new Game1Playable("Castle One: Blocks",
			delegate()
			{
				Game1.theLevel = MakeTerrainCastle1.Create(10);
			}));
		ThePlayables.Add(new Game1Playable("Castle Two: Towers",
			delegate()
			{
				Game1.theLevel = MakeTerrainCastle2.Create(10);
			}));
		ThePlayables.Add(new Game1Playable("Craters1",
			delegate()
			{
				Game1.theLevel = MakeTerrainCraters1.Create(10).gameObject;
			}));
		ThePlayables.Add(new Game1Playable("Craters1 (with air race)",
			delegate()
			{
				var c =MakeTerrainCraters1.Create(16);
				Game1.theLevel = c.gameObject;

				// Uses the crater object returned just above, so it must run after Create.
				MakeTerrainCraters1.PutWaypointsOnCraters(c);
			}));

		foreach (Game1Playable g1p in ThePlayables)
		{
			g1p.IsPreview = true;
		}
		return ThePlayables;
	}

	/// <summary>
	/// A leading "-" marks the entry as a preview and is stripped before use. "-level_yosemite1"
	/// becomes scene "level_yosemite1", thumbnail "Thumbnails/level_yosemite1", and IsPreview true.
	/// The delegate runs Precall, then SelectSceneToLoad, then Postcall.
	/// </summary>
	public static Game1Playable CreatePlayableFromSceneCommaName(string sceneName, string displayedName, Action Precall = null, Action Postcall = null)
	{
		bool isPreview = false;
		if (sceneName.StartsWith("-"))
		{
			isPreview = true;
			sceneName = sceneName.Substring(1);
		}
		return new Game1Playable(displayedName,
			delegate()
			{
				if (Precall != null)
				{
					Precall();
				}
				Game1.SelectSceneToLoad(sceneName);
				if (Postcall != null)
				{
					Postcall();
				}
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + sceneName))
		{
			// The object initializer runs after the constructor, so this value overrides the
			// constructor's default.
			IsPreview = isPreview,
		};
	}

	public static List<Game1Playable> GetPlayablesScenes()
	{
		List<Game1Playable> TheList = new List<Game1Playable>();
		// One delegate instance is shared by every guest-scene entry: ten bases, the freestyle
		// count, then landings and fuel, all before the scene is selected.
		System.Action precall = delegate()
		{
			SETTINGS.SetTypicallyUsefulBaseCount(10);
			SETTINGS.SetFreestyleBaseCountIfFreestyle();
			GenericSiteSpawner.CreateLandingsAndFuel();
		};
		// Steps two at a time through the scene/name pairs. The array must have an even length, or
		// the last read of which + 1 goes out of range.
		for (int i=0; i<GuestSceneLevelPairs.Length; i+=2)
		{
			// Reads the pair at which and which + 1 and adds one entry, with the shared precall
			// and no Postcall.
			Action<int> fn_do = 
				delegate(int which)
				{
					string sceneName = GuestSceneLevelPairs[which];
					string dispName = GuestSceneLevelPairs[which + 1];
					TheList.Add(CreatePlayableFromSceneCommaName(sceneName, dispName, precall));
				}
			;
			fn_do(i);
		}

		return TheList;
	}

	/// <summary>
	/// Same cube level as "Uneven Cubes", with ConfigureCommonHopscotchSettings called after the
	/// base counts and before the terrain is built.
	/// </summary>
	public static List<Game1Playable> GetPlayablesShorthopsEasy(bool driveBaseCount, int count)
	{
		List<Game1Playable> ThePlayables = new List<Game1Playable>();
		// Original Cubes
		ThePlayables.Add(new Game1Playable("Uneven Cubes Shorthop", 
			delegate()
			{
				if (driveBaseCount)
				{
					SETTINGS.SetTypicallyUsefulBaseCount(count);
				}
				SETTINGS.SetFreestyleBaseCountIfFreestyle();
				Game1.ConfigureCommonHopscotchSettings();
				MakeTerrainCubesOriginalConfiguration();
			},
			Resources.Load<Texture2D>(s_ThumbnailDir + "original_cubes")));
		TagLastEntryWithLeaderboard(ThePlayables, "t:unevengroundcubes-shorthop");
		TagLastEntryWithDescription(ThePlayables, new string[]{"Shorthop Mode- Refuel on any base any time."});

		return ThePlayables;
	}

	/// <summary>
	/// Alternating scene name and display name, 21 pairs. Every scene name starts with "-", so
	/// every guest-scene entry is a preview.
	/// </summary>
	private static string[] GuestSceneLevelPairs = 
	{
			"-ztestonly_groundplate1"
		,"Ground Plate Test" // ground plate meshes

		,"-level_yosemite1"
		,"Yosemite" // Terrain

		,"-level_terrain3_1"
		,"Terrain 3" // Terrain

		,"-level_mountain_range_2"
		,"Mountain Cliffs"

		,"-level_moving_platforms"
		,"Moving Platforms"

		,"-level_harbor_island_1"
		,"Harbor Island 1"

		,"-level_procore_doorway"
		,"Doorway Billboard"

		,"-level_chasm_track_1"
		,"Chasm Track 1"

		,"-level_islandtest1"
		,"Island Test 1"

		,"-ztestonly_makecubestacklevel"
		,"Cube Stack Test"

		,"-level_tree_towers"
		,"Tree Towers"

		,"-level_mountain_roadway_loop_1"
		,"Mtn Roadway Loop"

		,"-level_craterpaint1"
		,"Crater Paint 1"

		,"-level_airport1"
		,"Airport #1"

		,"-ztestonly_sign2x2"
		,"Sign 2x2"

		,"-20180628_ant_landscape_1"
		,"ANT Landscape 1"

		,"-birdhouse_testing"
		,"Birdhouse Testing"

		,"-ztestonly_grid_cube_tree"
		,"Grid Cube Tree"

		,"-grooming_the_backlog"
		,"Grooming The Backlog"

		,"-ztestonly_SharedLevel"
		,"Shared Scene #1"

		,"-ztestonly_altitude_performance_limitations"
		,"Performance Limited"
		};

}
