/*
 * Marks spawn transforms so that one randomly chosen spot allows the player but not a base, while
 * every other spot allows a base but not the player. On Awake it uses its own direct children, or
 * the static FIND_SPAWNS_BY_NAME array when UseFindByName is set. A null array falls back to
 * FindPlayerSpawns(false), which may also trim the list by goal limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpaceFlightSpawnPointPropertiesRandomMarkings : MonoBehaviour
{
    /// <summary>
    /// This field is static and shared by every instance, so it must be assigned before Awake for
    /// UseFindByName to pick it up.
    /// </summary>
    public static Transform[] FIND_SPAWNS_BY_NAME = null;
    public bool UseFindByName;

    void Awake()
    {
        Transform[] spawns = FIND_SPAWNS_BY_NAME;

        // if we don't use find by name, then go find them.
        if (!UseFindByName)
        {
            List<Transform> children = new List<Transform>();

            foreach (Transform t in transform)
            {
                children.Add(t);
            }

            spawns = children.ToArray();
        }

        AddSpawnPointPropertiesAndMarkThem(spawns);
    }

    public static void AddSpawnPointPropertiesAndMarkThem(Transform[] transforms) {
        if (transforms == null)
        {
            transforms = SpaceFlightPlayerSpawnFinder.FindPlayerSpawns(false);
        }

        // Range(int, int) excludes its upper bound, so the index is always valid. An empty array
        // gives 0, and the loop then does nothing.
        int keepOneCleanI = UnityEngine.Random.Range(0, transforms.Length);

        for (int i = 0; i < transforms.Length; i++)
        { 
            Transform t = transforms[i];

            SpaceFlightSpawnPointProperties s = t.GetComponent<SpaceFlightSpawnPointProperties>();

            if (!s) {
                s = t.gameObject.AddComponent<SpaceFlightSpawnPointProperties>();
            }

            // The clean spot gets key 1 in the spawn finder's GetKey and the rest get 0, so a
            // later sort puts the clean spot first.
            s.DisallowBaseHere = i == keepOneCleanI;
            s.DisallowPlayerHere = i != keepOneCleanI;

        }
    }
}
