/*
 * Builds a castle level on a default-sized grass plane. Create places one castle through
 * MakeOneCastle and then a row of cement columns, each one to three cubes tall, at z = 12 × scale.
 * MakeOneCastle stacks two parallel walls of cubes. On the top layer it puts one fuel site and
 * records the rest of the top faces as ground spawn points.
 */
using System;
using UnityEngine;
using Object = System.Object;

public class MakeTerrainCastle1 : MonoBehaviour
{
    /// <summary>
    /// Edge length of each cube. Every position is a multiple of it.
    /// </summary>
    private float scale;

    public static GameObject Create(float scale)
    {
        var siteInfo = new GameObject("MakeTerrainCastle1.Create();").AddComponent<MakeTerrainCastle1>();
        siteInfo.scale = scale;

        var bottomOfCanyon = MakeTerrainHelpers.MakeGrassPlane(siteInfo.transform, Vector3.zero);

        siteInfo.MakeOneCastle(4, 4, 10, 5, 3);

        // 41 columns, x from -20 to 20. The integer Range(1, 4) gives heights of 1 to 3 cubes.
        for (int x = -20; x <= 20; x++)
        {
            var howmany = UnityEngine.Random.Range(1, 4);
            for (int h = 0; h < howmany; h++)
            {
                bottomOfCanyon = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/cube_cement"),
                    new Vector3(-x * siteInfo.scale, scale * 0.5f, 12f * scale) + Vector3.up * scale*h,
                    Quaternion.identity);
                bottomOfCanyon.transform.SetParent(siteInfo.transform);
                bottomOfCanyon.transform.localScale = Vector3.one * siteInfo.scale;
            }
        }

        return siteInfo.gameObject;
    }

    /// <summary>
    /// x and z give the corner cell, w the wall length in cubes, h the depth between the two walls
    /// in cells, and y the number of layers.
    /// </summary>
    private void MakeOneCastle(int x, int z, int w, int h, int y)
    {
        var gotFuel = true;

        // Centers start half a cube up, so the bottom layer rests on y = 0.
        var basePos = new Vector3(x*scale, scale*0.5f,z*scale);

        for (int pileUp = 0; pileUp < y; pileUp++)
        {
            for (int across = 0; across < w; across++)
            {
                var cube = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/cube_cement"),
                    basePos + Vector3.right*scale*across + Vector3.up*scale*pileUp,
                    Quaternion.identity);
                cube.transform.SetParent(transform);
                cube.transform.localScale = Vector3.one * scale;

                // The first front-wall cube on the top layer carries the fuel site, placed on its
                // top face. For scale 2 and y = 3 that cube's center is at 5, so the fuel goes at
                // 6.
                if (pileUp == y - 1 && gotFuel)
                {
                    gotFuel = false;
                    GenericSiteSpawner.PlaceFuel(transform, cube.transform.position + Vector3.up * scale*0.5f);
                }
                
                else if (pileUp == y - 1)
                {
                    Game1.PlayerSpawns.AddGround(cube.transform.position + Vector3.up * scale * 0.5f);
                }

                // The back wall lies h - 1 cells along z, and every one of its top cubes becomes a
                // ground spawn point.
                cube = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/cube_cement"),
                    basePos + Vector3.forward * (h-1) * scale + Vector3.right * scale * across + Vector3.up * scale * pileUp,
                    Quaternion.identity);
                cube.transform.SetParent(transform);
                cube.transform.localScale = Vector3.one * scale;
                if (pileUp == y-1)
                {
                    Game1.PlayerSpawns.AddGround(cube.transform.position + Vector3.up * scale * 0.5f);
                }
            }
        }
    }

    
}
