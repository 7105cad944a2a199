/*
 * Jump-jet play loop: sets Escape to return to the future preview menu, initializes Game2 once,
 * then calls InitWave again on each following frame, forever.
 */
using UnityEngine;
using System.Collections;

public class playing_jumpjet : MonoBehaviour
{
    public AudioSource as_Thruster;

    IEnumerator Start ()
	{
        Escape esc = gameObject.AddComponent<Escape>();
        esc.WhereTo = mainmenu.s_FuturePreviewMenu;

        Game2.InitGame();

        while (true)
        {
            Game2.InitWave();
            yield return new WaitForSeconds(0);
        }
	}
	

}
