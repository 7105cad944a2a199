/*
 * Loads a named scene additively. Create makes an object that survives scene loads and holds the
 * scene name, and its Start call loads the scene and then destroys that object.
 */
using UnityEngine;

public class SceneLoadingStub : MonoBehaviour
{
	string sceneToLoad;
	
	public static SceneLoadingStub Create(string sceneToLoad)
	{
		var g = new GameObject("SceneLoadingStub.Create();");
		var o = g.AddComponent<SceneLoadingStub>();
		o.sceneToLoad = sceneToLoad;
		DontDestroyOnLoad(o.gameObject);
		return o;
	}
	
	void Start()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene(sceneToLoad, UnityEngine.SceneManagement.LoadSceneMode.Additive);
		Destroy(gameObject);
	}
}
