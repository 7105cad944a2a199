/*
 * Attract-mode scene: builds a 200 by 200 unit ground plane marked as an NPC destination, spawns
 * one jetpack NPC with a random heading, then hands the main camera to a chase camera.
 */
using UnityEngine;
using System.Collections;

public class mainmenu_attract_1 : MonoBehaviour
{
	void Awake()
	{
		var ground = GameObject.CreatePrimitive(PrimitiveType.Plane);
		ground.transform.localScale = new Vector3(20, 1, 20);
		ground.AddComponent<NPCDestination>();
	}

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
