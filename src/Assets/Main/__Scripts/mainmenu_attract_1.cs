using UnityEngine;
using System.Collections;

public class mainmenu_attract_1 : MonoBehaviour
{
	// Use this for initialization
	IEnumerator Start ()
    {
        Camera cam = Camera.main;
        cam.enabled = false;

        yield return null;

        NPCJetpack npc = NPCJetpack.Create(null, UnityEngine.Random.Range(0, 360));

        yield return null;

        cam.enabled = true;
        NPCChaseCamera.Attach(cam, npc);
    }
}
