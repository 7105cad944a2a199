/*
 * Holds four audio sources and is built by instantiating a prefab from Resources. While the time
 * scale is zero, Update mutes each source that is assigned every frame. Volumes are not restored
 * here when time resumes.
 */
using UnityEngine;

public class PlayerType1SoundPack : MonoBehaviour {

	public AudioSource as_EngineRumble;
	public AudioSource as_Warning1;
	public AudioSource as_Warning2;
	public AudioSource as_Warning3;


	public static PlayerType1SoundPack Create()
	{
		// Loads the prefab by its component type, so the prefab's root must carry this component.
		return Object.Instantiate(Resources.Load<PlayerType1SoundPack>("Prefabs/PlayerType1SoundPack_prefab"));
	}


	// Prevent audio from being editor-time disturbing
	void Update()
	{
		if (Time.timeScale == 0.0f) {
			if (as_EngineRumble) {
				as_EngineRumble.volume = 0.0f;
			}
			if (as_Warning1) {
				as_Warning1.volume = 0.0f;
			}
			if (as_Warning2) {
				as_Warning2.volume = 0.0f;
			}
			if (as_Warning3) {
				as_Warning3.volume = 0.0f;
			}
		}
	}
}
