using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class SpaceFlightContentNewCubes : MonoBehaviour
{
	public class NewCubesLevelConfig
	{
		public IEnumerable<v2i> CellIterator;

		public GameObjectCollection GOC;

		public float RandomHeight;

		public float ChanceOfHole;

		public float PerlinHeight;

		public Vector2 PerlinOffset;

		public Vector2 PerlinScale;

		public List<Transform> PotentialLandingSites;
	}

	public GameObjectCollection[] GOCs;

	private const float Variance = 4.5f;

	private IEnumerable<v2i> IterateHashSet(HashSet<v2i> h)
	{
		foreach (v2i item in h)
		{
			yield return item;
		}
	}

	private IEnumerable<v2i> SimpleGridAtXY(int x, int y, int xsz, int ysz)
	{
		for (int dy = 0; dy < ysz; dy++)
		{
			int i = 0;
			while (i < xsz)
			{
				yield return new v2i(x + i, y + dy);
				int num = i + 1;
				i = num;
			}
		}
	}

	private void MakeTheLevel(NewCubesLevelConfig nclc)
	{
		float num = 0f;
		float num2 = 0f;
		Transform parent = new GameObject("TheLevel").transform;
		float masterScaling = nclc.GOC.MasterScaling;
		nclc.PotentialLandingSites = new List<Transform>();
		List<v2i> list = new List<v2i>(nclc.CellIterator);
		foreach (v2i item in list)
		{
			if (!(UnityEngine.Random.value < nclc.ChanceOfHole))
			{
				GameObject original = nclc.GOC.PickNextShuffled();
				GameObject gameObject = UnityEngine.Object.Instantiate(original, parent);
				int x = item.x;
				int y = item.y;
				float num3 = UnityEngine.Random.Range(0f, nclc.RandomHeight);
				float x2 = (float)item.x * nclc.PerlinScale.x + nclc.PerlinOffset.x;
				float y2 = (float)item.y * nclc.PerlinScale.y + nclc.PerlinOffset.y;
				float num4 = Mathf.PerlinNoise(x2, y2) * nclc.PerlinHeight;
				num3 += num4;
				Vector3 position = new Vector3((float)x * masterScaling, num3, (float)y * masterScaling);
				gameObject.transform.position = position;
				if (position.y < num)
				{
					num = position.y;
				}
				if (position.y > num2)
				{
					num2 = position.y;
				}
				int num5 = UnityEngine.Random.Range(0, 4) * 90;
				gameObject.transform.localRotation = Quaternion.Euler(0f, num5, 0f);
				SiteMarkerEmpty[] componentsInChildren = gameObject.GetComponentsInChildren<SiteMarkerEmpty>();
				SiteMarkerEmpty[] array = componentsInChildren;
				foreach (SiteMarkerEmpty siteMarkerEmpty in array)
				{
					nclc.PotentialLandingSites.Add(siteMarkerEmpty.transform);
				}
			}
		}
		GameObject gameObject2 = new GameObject("PlayerSpawns");
		gameObject2.transform.SetParent(parent);
		for (int k = 0; k <= DSM.SpaceFlightGoalCount.iValue; k++)
		{
			if (nclc.PotentialLandingSites.Count < 1)
			{
				Debug.LogError(GetType() + ".MakeTheLevel(): unable to make enough landable sites.");
				break;
			}
			int index = UnityEngine.Random.Range(0, nclc.PotentialLandingSites.Count);
			Transform transform = nclc.PotentialLandingSites[index];
			nclc.PotentialLandingSites.RemoveAt(index);
			GameObject gameObject3 = new GameObject(k.ToString());
			gameObject3.transform.SetParent(gameObject2.transform);
			gameObject3.transform.position = transform.position;
			SpaceFlightSpawnPointProperties spaceFlightSpawnPointProperties = gameObject3.AddComponent<SpaceFlightSpawnPointProperties>();
			spaceFlightSpawnPointProperties.DisallowBaseHere = (k == 0);
			spaceFlightSpawnPointProperties.DisallowPlayerHere = (k != 0);
		}
		ServiceCeiling.Create(Vector3.up * (num2 + (float)UnityEngine.Random.Range(50, 100)), parent, 50f);
		YKillPlane.Create(Vector3.up * (num - 50f), parent);
		ApplySkybox.CreateAlternating();
		SpawnPreferenceStrategy.Create(new SelectionStrategy(SelectionStrategy.Strategy.RANDOM), new OrientationStrategy(OrientationStrategy.Strategy.NEAREST));
	}

	private void Awake()
	{
		GOCs = Resources.LoadAll<GameObjectCollection>("SpaceFlightContentNewCubes/");
	}

	private void Start()
	{
		NewCubesLevelConfig nclc = new NewCubesLevelConfig();
		int iValue = DSM.SpaceFlightNewCubeGOCChooser.iValue;
		DSM.SpaceFlightNewCubeGOCChooser.iValue++;
		iValue %= GOCs.Length;
		nclc.GOC = GOCs[iValue];
		float num = UnityEngine.Random.Range(1f, 30f);
		float num2 = UnityEngine.Random.Range(1f, 30f);
		nclc.RandomHeight = Mathf.Min(num, num2);
		if (UnityEngine.Random.value > 0.8f)
		{
			DSM.SpaceFlightNewCubeTopoChooser.iValue++;
		}
		HashSet<v2i> hashSet = new HashSet<v2i>();
		switch (DSM.SpaceFlightNewCubeTopoChooser.iValue % 5)
		{
		default:
		{
			int num19 = UnityEngine.Random.Range(20, 28);
			int num20 = UnityEngine.Random.Range(5, 11);
			int xsz2 = num20;
			int num21 = num19 - num20;
			IEnumerable<v2i> enumerable = SimpleGridAtXY(-xsz2 / 2, -num21 / 2, xsz2, num21);
			foreach (v2i item in enumerable)
			{
				hashSet.Add(item);
			}
			break;
		}
		case 1:
		{
			int num15 = UnityEngine.Random.Range(30, 45);
			int num16 = UnityEngine.Random.Range(3, 7);
			int xsz = num16;
			int num17 = num15 - num16;
			IEnumerable<v2i> enumerable = SimpleGridAtXY(-UnityEngine.Random.Range(0, xsz), -UnityEngine.Random.Range(0, num17), xsz, num17);
			foreach (v2i item2 in enumerable)
			{
				hashSet.Add(item2);
			}
			IEnumerable<v2i> enumerable2 = SimpleGridAtXY(-UnityEngine.Random.Range(0, num17), -UnityEngine.Random.Range(0, xsz), num17, xsz);
			foreach (v2i item3 in enumerable2)
			{
				hashSet.Add(item3);
			}
			break;
		}
		case 2:
		{
			float num11 = UnityEngine.Random.Range(0.1f, 0.5f);
			int num12 = UnityEngine.Random.Range(30, 45);
			num12 = (int)((float)num12 / num11);
			int num13 = (int)Mathf.Sqrt(num12);
			int num14 = -num13 / 2;
			int num15 = -(num13 + 1) / 2;
			for (int l = 0; l < num12; l++)
			{
				if (UnityEngine.Random.value >= num11)
				{
					int x = UnityEngine.Random.Range(0, num13);
					int y = UnityEngine.Random.Range(0, num13 + 1);
					v2i item = new v2i(num14 + x, num15 + y);
					hashSet.Add(item);
					if (UnityEngine.Random.Range(0, 2) == 0)
					{
						item.x++;
						hashSet.Add(item);
						l++;
					}
					if (UnityEngine.Random.Range(0, 2) == 0)
					{
						item.y++;
						hashSet.Add(item);
						l++;
					}
				}
			}
			break;
		}
		case 3:
		{
			float num8 = UnityEngine.Random.Range(25f, 50f);
			num8 = 25f;
			int num9 = UnityEngine.Random.Range(500, 1000);
			for (int n = 0; n < num9; n++)
			{
				float y2 = UnityEngine.Random.Range(0f, 360f);
				float num10 = UnityEngine.Random.Range(0f, num8);
				Vector3 point = Vector3.forward * num10;
				point = Quaternion.Euler(0f, y2, 0f) * point;
				v2i item4 = new v2i((int)point.x, (int)point.z);
				hashSet.Add(item4);
			}
			break;
		}
		case 4:
		{
			int num3 = UnityEngine.Random.Range(15, 25);
			int num4 = 20;
			int xsz3 = num4;
			int num5 = num4 + 1;
			int num6 = -xsz3 / 2;
			int num7 = -num5 / 2;
			for (int i = 0; i < num3; i++)
			{
				int x2 = UnityEngine.Random.Range(0, xsz3);
				int y2 = UnityEngine.Random.Range(0, num5);
				v2i item5 = new v2i(num6 + x2, num7 + y2);
				int num18 = UnityEngine.Random.Range(3, 8);
				int b = UnityEngine.Random.Range(3, 8);
				for (int num8 = Mathf.Min(num18, b); num8 > 0; num8--)
				{
					hashSet.Add(item5);
					item5 = item5.AtDir4(UnityEngine.Random.Range(0, 4), 1);
				}
			}
			break;
		}
		}
		nclc.CellIterator = IterateHashSet(hashSet);
		if (UnityEngine.Random.value < 0.5f)
		{
			nclc.ChanceOfHole = UnityEngine.Random.Range(0.1f, 0.25f);
		}
		float num23 = UnityEngine.Random.Range(10f, 200f);
		float num24 = UnityEngine.Random.Range(10f, 200f);
		nclc.PerlinHeight = Mathf.Min(num23, num24);
		nclc.PerlinOffset = new Vector2(UnityEngine.Random.Range(0f, 99f), UnityEngine.Random.Range(0f, 99f));
		nclc.PerlinScale = new Vector2(UnityEngine.Random.Range(0.01f, 0.05f), UnityEngine.Random.Range(0.01f, 0.05f));
		MakeTheLevel(nclc);
	}
}
