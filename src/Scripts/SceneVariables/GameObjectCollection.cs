using UnityEngine;

[CreateAssetMenu]
public class GameObjectCollection : ScriptableObject
{
	public GameObject[] GameObjects;
	public float MasterScaling = 1f;

	int[] shuffled;
	int shuffleRover;

	public int Length { get { return GameObjects.Length; } }

	public GameObject this[int i] { get { return GameObjects[i]; } }

	public GameObject PickRandom()
	{
		return GameObjects[Random.Range(0, GameObjects.Length)];
	}

	// each one once in random order, then a new order
	public GameObject PickNextShuffled()
	{
		if (shuffled == null || shuffled.Length != GameObjects.Length || shuffleRover >= shuffled.Length)
		{
			shuffled = new int[GameObjects.Length];
			for (int i = 0; i < shuffled.Length; i++)
			{
				int j = Random.Range(0, i + 1);
				shuffled[i] = shuffled[j];
				shuffled[j] = i;
			}
			shuffleRover = 0;
		}
		return GameObjects[shuffled[shuffleRover++]];
	}

	public int ConstrainIndex(int i, bool wrap = false)
	{
		if (wrap)
		{
			i %= Length;
			return i < 0 ? i + Length : i;
		}
		return Mathf.Clamp(i, 0, Length - 1);
	}
}
