using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[CreateAssetMenu]
public class GolfCourseDefinition : ScriptableObject
{
	public string LongName;
	public Texture2D[] TextureHoles;

	public GameObjectCollection TreeCollection;

	const string s_TextureDrivenGolfScene = "level_texture_driven_golf";

	public int HoleCount()
	{
		return TextureHoles.Length;
	}

	// This singing and dancing complexity of async stuff is solely to avoid texture
	// loading lag AND to prevent asset conflicts that result from loading a texture
	// when one is already loaded. Yay!
	public IEnumerator LoadHole(int holeNo)
	{
		// Additive keeps the current scene loaded alongside this one; UnloadHole removes it by the
		// same name.
		var ao = SceneManager.LoadSceneAsync(s_TextureDrivenGolfScene, LoadSceneMode.Additive);
		// Yields each frame so callers resume only once loading completes.
		while ( ! ao.isDone)
		{
			yield return null;
		}
	}

	public IEnumerator UnloadHole(int holeNo)
	{
		var ao = SceneManager.UnloadSceneAsync(s_TextureDrivenGolfScene);
		while ( ! ao.isDone)
		{
			yield return null;
		}
	}
}
