/*
 * Plays a refuelling loop through a lazily created singleton. Each MyUpdate call sets the volume,
 * raises the pitch with the fuel amount and refreshes a two-frame keep-alive. Update mutes the
 * loop once those frames run out without another call.
 */
using UnityEngine;

public class RefuelingSound : MonoBehaviour {

	static RefuelingSound instance;

	public AudioSource azzRefuelingLoop;


	int maintain;
	public static void MyUpdate(float FuelAmount)
	{
		// Ensure you got a valid reference
		if (!instance) {
			GameObject prefab = Resources.Load<GameObject>("Prefabs/RefuelingSound_prefab");
			GameObject sound = Object.Instantiate(prefab);
			instance = sound.GetComponent<RefuelingSound>();
		}


		// Act method reset maintain value
		instance.maintain = 2;
		instance.azzRefuelingLoop.volume = SETTINGS.SFXVolume * 0.25f;
		// For example, FuelAmount 0.5 gives pitch 1.5.
		instance.azzRefuelingLoop.pitch = 1f + FuelAmount;
	}

	void Update()
	{
		// While MyUpdate is called every frame, maintain never reaches zero. After calls stop, the
		// loop goes silent within about two frames.
		if (maintain > 0) {
			maintain--;
		} else {
			azzRefuelingLoop.volume = 0.0f;
		}
	}
}
