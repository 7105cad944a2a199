/*
 * Keeps a single watcher object alive across scene loads and reports an analytics event each time
 * the application loses focus; regaining focus reports nothing.
 */
using UnityEngine;

public class zerosceneFocusWatcher : MonoBehaviour
{
	public static void Create()
    {
        // A new watcher is made only when none exists, so repeated Create calls from later
        // launches of the start scene do not add duplicates.
        var others = FindObjectsOfType<zerosceneFocusWatcher>();
        if (others==null || others.Length==0)
        {
            var H = new GameObject("zerosceneFocusWatcher.Create();").AddComponent<zerosceneFocusWatcher>();
            // The watcher survives scene changes, so focus loss is reported from any scene.
            DontDestroyOnLoad(H.gameObject);
        }
	}

    void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
        {
        }
        else
        {
            AppEventHelper.ApplicationEventWithInformation("PauseLostFocus");
        }
    }
}
