using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class SpaceFlightContentHacks
{
	public static void Step1()
	{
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
		while (spots == null || spots.Length == 0)
		{
			yield return null;
			spots = UnityEngine.Object.FindObjectsOfType<MarkerMustBeCaptured>();
		}
		{
			List<Transform> spawnPoints = new List<Transform>();
			MarkerMustBeCaptured[] array = spots;
			foreach (MarkerMustBeCaptured markerMustBeCaptured in array)
			{
				spawnPoints.Add(markerMustBeCaptured.transform);
				UnityEngine.Object @object = markerMustBeCaptured;
				@object.name = "PlayerSpawn + " + @object.name;
			}
			SpaceFlightSpawnPointPropertiesRandomMarkings.AddSpawnPointProperitesAndMarkThem(spawnPoints.ToArray());
		}
		yield return null;
		ChevronIdentifier[] chevrons = UnityEngine.Object.FindObjectsOfType<ChevronIdentifier>();
		ChevronIdentifier[] array2 = chevrons;
		foreach (ChevronIdentifier chevronIdentifier in array2)
		{
			UnityEngine.Object.Destroy(chevronIdentifier.gameObject);
		}
		GenericSiteSpawner[] array3 = UnityEngine.Object.FindObjectsOfType<GenericSiteSpawner>();
		Debug.Log("gsses.Length = " + array3.Length);
		GenericSiteSpawner[] array4 = array3;
		foreach (GenericSiteSpawner obj in array4)
		{
			UnityEngine.Object.Destroy(obj);
		}
		RadarDisc1Controller radarDisc = UnityEngine.Object.FindObjectOfType<RadarDisc1Controller>();
		if ((bool)radarDisc)
		{
			UnityEngine.Object.Destroy(radarDisc.gameObject);
		}
	}
}
