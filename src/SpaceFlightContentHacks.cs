/*
 * Holds setup steps shared by the space flight content scripts. Step1 runs game initialisation and
 * the easy preset while preserving the pause overlay delegates and the wind and turbulence
 * settings, then sets the goal base count and the large base size. FinalSteps is a coroutine
 * started after terrain is built. It waits for capture markers, registers them as spawn points,
 * and then removes chevrons, site spawner components and the radar disc.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class SpaceFlightContentHacks
{
	public static void Step1()
	{
		// These are saved here and restored after InitGame and PreconfigureEasy, so their values
		// survive those calls.
		Action resetDelegate = PauseOverlay.ResetDelegate;
		Action<GameObject> extraStuffToCreate = PauseOverlay.ExtraStuffToCreate;
		Game1.InitGame();
		WeatherWindStrength windStrength = SETTINGS.WindStrength;
		int currentTurbulenceIndex = SETTINGS.CurrentTurbulenceIndex;
		Game1.PreconfigureEasy();
		SETTINGS.WindStrength = windStrength;
		SETTINGS.CurrentTurbulenceIndex = currentTurbulenceIndex;
		PauseOverlay.ResetDelegate = resetDelegate;
		PauseOverlay.ExtraStuffToCreate = extraStuffToCreate;
		SETTINGS.SetTypicallyUsefulBaseCount(DSM.SpaceFlightGoalCount.iValue, 0);
		Game1.CapturableBaseSize = CapturableBaseSizeType.LARGE_FOR_SPACE;
	}

	public static IEnumerator FinalSteps()
	{
		SpawnPreferenceStrategy.Create(new SelectionStrategy(SelectionStrategy.Strategy.HIGHEST1), new OrientationStrategy(OrientationStrategy.Strategy.NEAREST));
		MarkerMustBeCaptured[] spots = null;
		// Polls once per frame until at least one marker exists; it keeps waiting for as long as
		// none appears.
		while (spots == null || spots.Length == 0)
		{
			yield return null;
			spots = UnityEngine.Object.FindObjectsOfType<MarkerMustBeCaptured>();
		}
		List<Transform> spawnPoints = new List<Transform>();
		foreach (MarkerMustBeCaptured spot in spots)
		{
			spawnPoints.Add(spot.transform);
			spot.name = "PlayerSpawn + " + spot.name;
		}
		SpaceFlightSpawnPointPropertiesRandomMarkings.AddSpawnPointPropertiesAndMarkThem(spawnPoints.ToArray());
		// One frame passes after marking before the removals below.
		yield return null;
		ChevronIdentifier[] chevrons = UnityEngine.Object.FindObjectsOfType<ChevronIdentifier>();
		foreach (ChevronIdentifier chevron in chevrons)
		{
			UnityEngine.Object.Destroy(chevron.gameObject);
		}
		GenericSiteSpawner[] gsses = UnityEngine.Object.FindObjectsOfType<GenericSiteSpawner>();
		Debug.Log("gsses.Length = " + gsses.Length);
		foreach (GenericSiteSpawner gss in gsses)
		{
			// Only the component is destroyed; its GameObject stays.
			UnityEngine.Object.Destroy(gss);
		}
		RadarDisc1Controller radarDisc = UnityEngine.Object.FindObjectOfType<RadarDisc1Controller>();
		if (radarDisc)
		{
			UnityEngine.Object.Destroy(radarDisc.gameObject);
		}
	}
}
