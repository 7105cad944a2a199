using UnityEngine;

// On a phone or tablet, losing focus (a call, the home button) brings up the pause overlay.
public class FocusWatchPauseOnDeviceOnly : MonoBehaviour
{
	public static FocusWatchPauseOnDeviceOnly Create()
	{
		return new GameObject("FocusWatchPauseOnDeviceOnly.Create();").AddComponent<FocusWatchPauseOnDeviceOnly>();
	}

	void OnApplicationFocus(bool hasFocus)
	{
		bool device = Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;
		if (!hasFocus && device && !FindObjectOfType<PauseOverlay>())
		{
			PauseOverlay.Create(true);
		}
	}
}
