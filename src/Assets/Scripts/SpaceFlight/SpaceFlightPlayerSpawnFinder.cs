using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class SpaceFlightPlayerSpawnFinder
{
    /// <summary>
    /// Ranks a spawn: 0 if DisallowPlayerHere is set, 1 if only DisallowBaseHere is set, and 2 if
    /// there is no component or no flag. DisallowPlayerHere wins when both are set.
    /// </summary>
    static int GetKey(Transform t)
    {
        SpaceFlightSpawnPointProperties sfspp = t.GetComponent<SpaceFlightSpawnPointProperties>();
        if (sfspp)
        {
            if (sfspp.DisallowPlayerHere)
                return 0;

            if (sfspp.DisallowBaseHere)
                return 1;
        }
        return 2;
    }
    /// <summary>
    /// Sorts descending by key, so player-allowed spawns (key 2, then 1) come before key 0.
    /// </summary>
    static int Compare2(Transform t1, Transform t2)
    {
        return GetKey(t2).CompareTo(GetKey(t1));
    }

    public static Transform[] FindPlayerSpawns(bool AtEditorTime=false)
    { 
        Transform[] ret = null;
            
        // Only this path shuffles; the name-search fallback keeps FindObjectsOfType order.
        GameObject go = GameObject.Find("PlayerSpawns");
        if (go)
        {
            ret = new Transform[go.transform.childCount];
            for (int i = 0; i < go.transform.childCount; i++)
                ret[i] = go.transform.GetChild(i);

            // ok, now we jank-shuffle these so they're not predictable.
            for (int i = 0; i < ret.Length; i++)
            {
                // The int overload's max is exclusive, so swapMe falls in [i, Length-1], which
                // gives a Fisher–Yates shuffle.
                int swapMe = UnityEngine.Random.Range(i, ret.Length);

                if (i != swapMe)
                {
                    Transform swap = ret[i];
                    ret[i] = ret[swapMe];
                    ret[swapMe] = swap;
                }
            }

        }
        else
        {
            // this kind of sucks, but OK, back up to searching for names
            Transform[] trans = UnityEngine.Object.FindObjectsOfType<Transform>();

            List<Transform> playerSpawns = new List<Transform>();
            foreach (Transform t in trans)
            {
                // there is some history with different naming.
                if (t.name.StartsWith("PlayerSpawn"))
                    playerSpawns.Add(t);
            }

            ret = playerSpawns.ToArray();
        }

        // At editor time the goal-limit read and the trimming are skipped.
        if (!AtEditorTime)
        {
            // and now try to supply a more interesting answer.
            // if we've specified a goal limit, then limit us to the SpawnLimit+1.
            // The +1 is because we expect the player to be spawned here, which
            // may collide with one of the random spawns.
            int desireSpawnCount = DSM.SpaceFlightGoalLimit.iValue + 1;
            // e.g. a limit of 3 with 8 spawns keeps 4. A limit of 0, or no more than limit+1
            // spawns, returns all of them. Array.Sort is unstable, so the order among equal keys
            // is not kept.
            if (DSM.SpaceFlightGoalLimit.iValue > 0 && ret.Length > desireSpawnCount)
            {
                // we have excess options, pair it down.
                // ok, now try to sort it, with the ones to be keep at the front of the array
                Array.Sort(ret, Compare2);

                // and now swap back the last part which gets discarded.
                Transform[] newRet = new Transform[desireSpawnCount];
                for (int i = 0; i < desireSpawnCount; i++)
                {
                    newRet[i] = ret[i];
                    UnityEngine.Debug.Log("i:" + i.ToString() + "->" + newRet[i].name);
                }
                ret = newRet;
            }
        }

        return ret;

    }

}
