/*
 * A test scene that creates a ComplexSound, passing a lambda that reports whether mouse button 0
 * is held, and labels the screen with instructions.
 */
using UnityEngine;

public class ztestonly_complex_sound : MonoBehaviour {

	void Start ()
    {
        gameObject.AddComponent<Escape>();

        ComplexSound.Create(() => { return Input.GetMouseButton(0); });
	}

    void OnGUI()
    {
        var R = new Rect(Screen.width * 0.2f, Screen.height * 0.2f, Screen.width * 0.6f, Screen.height * 0.2f);
        GUI.Label(R, "Tap/hold screen to test new jetpack sound.", OurStyles.LABELCJ(16));
    }

}
