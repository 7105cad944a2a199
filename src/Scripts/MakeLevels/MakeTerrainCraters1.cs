/*
 * Builds a cratered terrain and can then turn it into a waypoint mission. Create lays a 21 × 21
 * grid of ground slabs and puts a crater with an air spawn point on about a quarter of them. A
 * countdown spaces fuel sites out among the craters. PutWaypointsOnCraters takes the result of
 * Create, widens the ground, adds a waypoint route, turns every spawn point toward the first
 * waypoint, and rings the area with mountains.
 */
using System;
using UnityEngine;
using Object = System.Object;

public class MakeTerrainCraters1 : MonoBehaviour
{
    private GameObject TheTerrainPlanes;
    private GameObject TheCraters;

    public static MakeTerrainCraters1 Create(float planeScale)
    {
        var ob = new GameObject("MakeTerrainCraters1");
        var comp = ob.AddComponent<MakeTerrainCraters1>();

        // Reset runs before the material below reads CraterFactory's texture.
        CraterFactory.Reset();

        var groundMaterial = new Material(CraterFactory.moontex1_mtl1);
        // One scaled copy shared by all 441 slabs.
        groundMaterial.mainTextureScale *= 10f;

        float height = 5f;

        int inwhile = 5;

        comp.TheTerrainPlanes = new GameObject("TheTerrainPlanes");
        comp.TheTerrainPlanes.transform.SetParent(ob.transform);
        comp.TheCraters = new GameObject("TheCraters");
        comp.TheCraters.transform.SetParent(ob.transform);
        for (int x = -10; x <= 10; x++)
        {
            for (int z = -10; z <= 10; z++)
            {
                Vector3 position = new Vector3(x, 0f, z)*planeScale;
                var plane = GameObject.CreatePrimitive(PrimitiveType.Cube);
                plane.transform.SetParent(comp.TheTerrainPlanes.transform);
                // Slabs are 5 tall and lowered by half, so their top faces lie at y = 0.
                plane.transform.position = position + Vector3.down * height * 0.5f;
                plane.transform.localScale = new Vector3(planeScale, height, planeScale);
                plane.GetComponent<Renderer>().material = groundMaterial;

                // The integer Range(0, 4) hits 0 about one time in four.
                if (UnityEngine.Random.Range(0, 4) == 0)
                {
                    var crater = CraterFactory.Create(Vector3.one * UnityEngine.Random.Range(.6f,1f));
                    crater.transform.SetParent(comp.TheCraters.transform);
                    crater.AddComponent<MeshCollider>();
                    
                    crater.transform.position = position + new Vector3(
                                                    UnityEngine.Random.Range(-3f, 3f), 
                                                    0f,
                                                    UnityEngine.Random.Range(-3f, 3f));
                    Game1.PlayerSpawns.AddAir(crater.transform.position+Vector3.up*1f);
                    // The countdown starts at 5, so the sixth crater gets the first fuel site.
                    // After that, refilling by 5 to 9 leaves a gap of 5 to 9 craters before the
                    // next one.
                    if (inwhile <= 0 )
                    {
                        GenericSiteSpawner.PlaceFuel(ob.transform, crater.transform.position);
                        inwhile += UnityEngine.Random.Range(5, 10);
                    }

                    inwhile--;
                }
            }
        }

        return comp;
    }

    public static void PutWaypointsOnCraters(MakeTerrainCraters1 mtc1)
    {
        // Scaling the container spreads the slabs 1.5 times farther apart and thickens them. Their
        // tops stay at y = 0, but the craters under their own container do not move.
        mtc1.TheTerrainPlanes.transform.localScale *= 1.5f;

        var mission = MissionPointToPoint.Create();
        mission.onMissionStart += (tr) =>
        {
            Game1.SetFullFuel();
        };
        var pos = new Vector3(20f, 10f, 30f);
        mission.AddWaypoint(pos);
        mission.AddWaypoint(new Vector3(0f, 20f, 60f));
        mission.AddWaypoint(new Vector3(-40f, 30f, 90f));
        mission.AddWaypoint(new Vector3(90f, 10f, 90f));
        mission.AddWaypoint(new Vector3(90f, 20f, -90));
        mission.AddWaypoint(new Vector3(-90f, 30f, -90));
        mission.AddWaypoint(new Vector3(-90, 10f, 90));

        foreach (var sp in Game1.PlayerSpawns.AllSpawnPoints())
        {
            // The yaw makes each spawn point face the first waypoint, with 0 degrees along +z. A
            // spawn point at the origin gets atan2(20, 30), about 33.7 degrees.
            sp.facing = Mathf.Rad2Deg * Mathf.Atan2(pos.x - sp.position.x, pos.z - sp.position.z);
        }

        float ringsize = 250f;
        for (int rot = 0; rot < 4; rot++)
        {

            // Each side steps 25 to 40 units from -250 to 250. The side is then turned by 90
            // degrees per rot, giving a square ring of partly sunk mountains.
            for (float f = -ringsize; f < ringsize; f += UnityEngine.Random.Range(25f, 40f))
            {
                var position = new Vector3(ringsize + UnityEngine.Random.Range(-10f, 10f), 0, f);
                position = Quaternion.Euler(0f,90*rot,0f) * position;
                position.y -= UnityEngine.Random.Range(0f, 20f);
                var mount = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/mountain1_prefab"));
                mount.transform.position = position;
                mount.transform.localScale = Vector3.one * UnityEngine.Random.Range(.8f,1.3f);
            }
        }

        
    }
}
