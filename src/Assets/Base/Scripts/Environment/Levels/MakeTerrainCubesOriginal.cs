/*
 * Builds a square grid of randomly raised cubes. Create only stores the configuration, and the
 * grid is built later in Start, so Create's cfg is in place before any cube exists. Cells inside
 * the active square also get a SiteMarker. After the grid, a ceiling, a kill plane and
 * GenericSiteSpawner's landings and fuel are added.
 */
using UnityEngine;

public class MakeTerrainCubesOriginal : MonoBehaviour
{
    /// <summary>
    /// Default grid settings: 10 × 10 cells and a half-extent of 10, which gives a grid of 21 × 21
    /// cells.
    /// </summary>
    public class Configure
    {
        public Vector3 scale;
        public int cellsSize;
        public int activeSize;

        public Configure()
        {
            scale = new Vector3(10f, 0.5f, 10f);
            cellsSize = 10;
            // Cells whose x and z both lie within ±activeSize receive site markers. It equals
            // cellsSize by default, so every cell is active.
            activeSize = 10;
        }
    }

    private Configure config;

    private GameObjectCollection gocCubes;

    public static GameObject Create(Configure cfg)
    {
        var returned = new GameObject("MakeTerrainCubesOriginal").AddComponent<MakeTerrainCubesOriginal>();
        // A null configuration falls back to the defaults.
        if (cfg == null)
            cfg = new Configure();
        returned.config = cfg;

        return returned.gameObject;
    }

    private void Start()
    {
        MakeGridOfCubes();
    }

    private void MakeGridOfCubes()
    {
        gocCubes = Resources.Load<GameObjectCollection>("GOCs/CubesForOriginalTerrain");
        float maxHorizDim = Mathf.Max(config.scale.x, config.scale.z);
        // Both loops are inclusive, so with cellsSize 10 there are 21 × 21 = 441 cubes centered on
        // the origin.
        for (int z = -config.cellsSize; z <= config.cellsSize; z++)
        {
            for (int x = -config.cellsSize; x <= config.cellsSize; x++)
            {
                float xpos = x * config.scale.x;
                float zpos = z * config.scale.z;

                // Each cube's center height is jittered by up to ±scale.y, 0.5 by default.
                float ypos = Random.Range(-config.scale.y, config.scale.y);

                var pos = new Vector3(xpos, ypos, zpos);

                var cube = Instantiate(gocCubes.PickRandom(), transform);
                cube.transform.position = pos;
                // The cube's height is the larger horizontal size, 10 by default, so the jittered
                // tops stay connected above the ground.
                cube.transform.localScale = new Vector3(config.scale.x, maxHorizDim, config.scale.z);

                if (x >= -config.activeSize && x <= config.activeSize && z >= -config.activeSize && z <= config.activeSize)
                {
                    var marker = SiteMarker.Create(pos);
                    marker.transform.SetParent(transform);
                }
            }
        }

        ServiceCeiling.Create(Vector3.up * 100f, transform, 50);
        YKillPlane.Create(Vector3.up * -50f, transform);


        // Called last, after every marker and the boundary objects already exist.
        GenericSiteSpawner.CreateLandingsAndFuel();
    }
}
