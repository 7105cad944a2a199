using System.Collections.Generic;
using UnityEngine;

public class SpawnPointTracker
{
	public class SpawnPoint
	{
		public Vector3 position;
		public float facing;	// degrees; negative = random
	}

	List<SpawnPoint> air = new List<SpawnPoint>();
	List<SpawnPoint> ground = new List<SpawnPoint>();
	int rover = -1;

	public void ClearAll()
	{
		air.Clear();
		ground.Clear();
		rover = -1;
	}

	public void AddAir(Vector3 pos, float facing = -1)
	{
		air.Add(new SpawnPoint { position = pos, facing = facing });
	}

	public void AddGround(Vector3 pos, float facing = -1)
	{
		ground.Add(new SpawnPoint { position = pos, facing = facing });
	}

	public IEnumerable<SpawnPoint> AllSpawnPoints()
	{
		foreach (var sp in air) yield return sp;
		foreach (var sp in ground) yield return sp;
	}

	// the level's own air spawns win over the ground spawns on fuel pads; starts at a random one, then goes round
	public void MoveMeToNextPoint(Transform tr)
	{
		var list = air.Count > 0 ? air : ground;
		if (list.Count == 0) return;
		if (rover < 0) rover = Random.Range(0, list.Count);
		var sp = list[rover % list.Count];
		rover++;
		tr.position = sp.position;
		tr.rotation = Quaternion.Euler(0, sp.facing < 0 ? Random.Range(0f, 360f) : sp.facing, 0);
	}
}
