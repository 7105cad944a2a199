/*
 * Instantiates the hopscotch level prefab on Awake, then applies the shared hopscotch settings and
 * shows three messages at 0.5, 2.5 and 4.5 seconds.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class level_hopscotch : MonoBehaviour
{
	private void Awake()
	{
		Instantiate(Resources.Load<GameObject>("Scenes/level_hopscotch"));
	}

	private void Start()
	{
		Game1.ConfigureCommonHopscotchSettings();

		CallAfterDelay.Create(0.5f, () =>
		{
			SlidingMessage.Create("HOPSCOTCH!");
		});

		CallAfterDelay.Create(2.5f, () =>
		{
			SlidingMessage.Create("Minimal Fuel!");
		});

		CallAfterDelay.Create(4.5f, () =>
		{
			SlidingMessage.Create("Soft Landing Earns More Fuel");
		});
	}
}
