/*
 * Builds a level of eleven castle spires scattered on a default grass plane and places one fuel
 * site at a random distance along z.
 */
using System;
using UnityEngine;
using Object = System.Object;

public class MakeTerrainCastle2 : MonoBehaviour
{
    public static GameObject Create(float scale)
    {
        var siteInfo = new GameObject("MakeTerrainCastle2.Create();").AddComponent<MakeTerrainCastle2>();

        MakeTerrainHelpers.MakeGrassPlane(siteInfo.transform, Vector3.zero);

        // The countdown reaches zero on exactly one of the eleven passes, because it starts at 0
        // to 9, so there is exactly one fuel site.
        int howsomany = UnityEngine.Random.Range(0, 10);
        for (int x = -5; x <= 5; x++)
        {
            var randz = UnityEngine.Random.Range(-5, 6);
            // Spires are sunk 0 to 11 units below the ground so their heights vary.
            var randy = -UnityEngine.Random.Range(0, 12);
            var place = new Vector3(x * 12, randy, randz * 9);

            var spires = Instantiate(Resources.Load<GameObject>("Models/castlespire1/castlespire1_prefab"));
            spires.transform.SetParent(siteInfo.transform);
            spires.transform.localPosition = place;

            if (howsomany == 0)
            {
                // The fuel position does not depend on the spire: it is 10 to 19 units along z,
                // and Range(0, 2) × 2 - 1 picks the sign as -1 or +1.
                GenericSiteSpawner.PlaceFuel(siteInfo.transform, Vector3.forward*UnityEngine.Random.Range(10,20)*(UnityEngine.Random.Range(0,2)*2-1));
            }

            howsomany --;
        }

        return siteInfo.gameObject;
    }

}
