/*
 * Places capturable bases and fueling sites on the ground at positions taken from scene
 * transforms, and ends the mission once every base is captured. CreateLandingsAndFuel makes a
 * spawner and stores the wanted counts in DSM counters. The spawner's Start coroutine then gathers
 * candidate transforms, drops those too close sideways to one already kept, destroys every
 * candidate object, shuffles the kept positions and alternates PlaceBase and PlaceFuel over them.
 * PlaceBase raises the static RemainingBases and wires a capture callback that lowers it. InitGame
 * resets that count and the site lifter between games, and OnGUI shows the count.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;



public class GenericSiteSpawner : MonoBehaviour
{
    /// <summary>
    /// Each read increments the shared static counter, so two reads give different names, for
    /// example "PotentialBaseOrFuel:1" and then "PotentialBaseOrFuel:2".
    /// </summary>
    public string s_PotentialBaseOrFuelName
    {
        get
        {
            GenericSiteSpawner.BaseCounter++;

            return "PotentialBaseOrFuel:" + GenericSiteSpawner.BaseCounter;
        }
    }
    protected static int BaseCounter = 0;

    /// <summary>
    /// Unity later runs the new component's Start coroutine, and that is where sites are actually
    /// placed.
    /// </summary>
    static GenericSiteSpawner Create()
    {
        return new GameObject("GenericSiteSpawner.Create();").AddComponent<GenericSiteSpawner>();
    }


    /// <summary>
    /// True: every transform under this object that has no children is a candidate. False: direct
    /// children plus every SiteMarker in the scene.
    /// </summary>
    public bool GetOnlyLeafChildren;
    /// <summary>
    /// Minimum horizontal (XZ) distance between two kept candidate positions. Height differences
    /// are ignored.
    /// </summary>
    public const float GlobalSiteDeconflictionRadius = 5f;

    static Func<Transform, Vector3, Vector3> _OptionalSiteLifter;

    /// <summary>
    /// Applied to each position before the ground cast in PlaceBase and PlaceFuel. The getter
    /// installs an identity function whenever the field is null, so it never returns null, even
    /// after InitGame or a null assignment.
    /// </summary>
    public static Func<Transform, Vector3, Vector3> OptionalSiteLifter
    {
        get
        {
            if (_OptionalSiteLifter == null)
            {
                _OptionalSiteLifter = delegate (Transform tr, Vector3 pz)
                {
                    return pz;
                };
            }
            return GenericSiteSpawner._OptionalSiteLifter;
        }
        set
        {
            GenericSiteSpawner._OptionalSiteLifter = value;
        }
    }

    /// <summary>
    /// Only records the counts in DSM. Placement happens when the new spawner's Start runs. In
    /// pilotless_mun_recharge mode one extra base is asked for, so a setting of 3 becomes 4.
    /// </summary>
    public static GenericSiteSpawner CreateLandingsAndFuel()
    {
        GenericSiteSpawner gss = Create();


        int desiredNumberOfLandingsToCreate = SETTINGS.CurrentBaseCountDesired;
        if (jetpack_newgame_choose_mode.Choice == BeginningModeType.pilotless_mun_recharge)
        {
            /// NOTE: needed a little bit more leniency, or just
            /// couldn't pass the level!
            desiredNumberOfLandingsToCreate += 1;
        }
        DSM.GSS_NumberOfCapturableBases.iValue = desiredNumberOfLandingsToCreate;
        DSM.GSS_NumberOfFuelingSites.iValue = SETTINGS.CurrentFuelCountDesired;

        return gss;
    }

    /// <summary>
    /// Raises the point 100 units, then casts down up to 500 units, so it finds ground from 100
    /// above to 400 below the original point. On a miss the position stays raised by 100.
    /// </summary>
    public static void LiftAndCastToGround(ref Vector3 position)
    {
        position += Vector3.up * 100f;
        Ray r = new Ray(position, Vector3.down);
        RaycastHit h;

        if (Physics.Raycast(r, out h, 500))
        {
            position = h.point;
        }
    }

    /// <summary>
    /// Casts straight down from the point itself, up to 500 units. Ground above the point is not
    /// found, and on a miss the position is unchanged.
    /// </summary>
    public static void OnlyCastToGround(ref Vector3 position)
    {
        Ray r = new Ray(position, Vector3.down);
        RaycastHit h;

        if (Physics.Raycast(r, out h, 500))
        {
            position = h.point;
        }
    }

    /// <summary>
    /// Picks the base prefab from Game1.CapturableBaseSize. RANDOM_SMALLISH walks the rover through
    /// the table in a cycle, so successive calls give MEDIUM, MEDIUM, MEDIUM, SMALL, SMALL and then
    /// repeat. Any size without its own branch, MEDIUM included, falls through to CapturableBase4.
    /// </summary>
    static GameObject ResourceLoadBase()
    {
        CapturableBaseSizeType sz = Game1.CapturableBaseSize;
        if (sz == CapturableBaseSizeType.RANDOM_SMALLISH)
        {
            CapturableBase_Random_Smallish_Rover++;

            if (CapturableBase_Random_Smallish_Rover >= CapturableBase_Random_Smallish.Length)
            {
                CapturableBase_Random_Smallish_Rover = 0;
            }

            sz = CapturableBase_Random_Smallish[CapturableBase_Random_Smallish_Rover];
        }

        if (sz == CapturableBaseSizeType.LARGE_FOR_SPACE)
        {
            return Resources.Load<GameObject>("Prefabs/CapturableBase9_prefab");
        }

        if (sz == CapturableBaseSizeType.BIG)
        {
            return Resources.Load<GameObject>("Prefabs/CapturableBase8_prefab");
        }

        if (sz == CapturableBaseSizeType.SMALL)
        {
            return Resources.Load<GameObject>("Prefabs/CapturableBase3_prefab");
        }

        if (sz == CapturableBaseSizeType.TINY)
        {
            return Resources.Load<GameObject>("Prefabs/CapturableBase2_prefab");
        }

        return Resources.Load<GameObject>("Prefabs/CapturableBase4_prefab");
    }
    static CapturableBaseSizeType[] CapturableBase_Random_Smallish = new CapturableBaseSizeType[]
    {
        CapturableBaseSizeType.MEDIUM,
        CapturableBaseSizeType.MEDIUM,
        CapturableBaseSizeType.MEDIUM,
        CapturableBaseSizeType.SMALL,
        CapturableBaseSizeType.SMALL
    };
    /// <summary>
    /// Starts at -1 so the first increment selects index 0. Being static, the cycle carries on
    /// across spawners and games.
    /// </summary>
    static int CapturableBase_Random_Smallish_Rover = -1;

    /// <summary>
    /// Same cycling scheme as ResourceLoadBase. Over eight calls it gives four MEDIUM, three SMALL
    /// and one TINY. There is no LARGE_FOR_SPACE branch, so unmatched sizes use FuelingBase4.
    /// </summary>
    static GameObject ResourceLoadFuel()
    {
        FuelingBaseSizeType sz = Game1.FuelingBaseSize;
        if (sz == FuelingBaseSizeType.RANDOM_SMALLISH)
        {
            FuelingBase_Random_Smallish_Rover++;

            if (FuelingBase_Random_Smallish_Rover >= FuelingBase_Random_Smallish.Length)
            {
                FuelingBase_Random_Smallish_Rover = 0;
            }

            sz = FuelingBase_Random_Smallish[FuelingBase_Random_Smallish_Rover];
        }

        if (sz == FuelingBaseSizeType.BIG)
        {
            return Resources.Load<GameObject>("Prefabs/FuelingBase8_prefab");
        }

        if (sz == FuelingBaseSizeType.SMALL)
        {
            return Resources.Load<GameObject>("Prefabs/FuelingBase3_prefab");
        }

        if (sz == FuelingBaseSizeType.TINY)
        {
            return Resources.Load<GameObject>("Prefabs/FuelingBase2_prefab");
        }

        return Resources.Load<GameObject>("Prefabs/FuelingBase4_prefab");
    }
    static FuelingBaseSizeType[] FuelingBase_Random_Smallish = new FuelingBaseSizeType[]
    {
        FuelingBaseSizeType.MEDIUM,
        FuelingBaseSizeType.MEDIUM,
        FuelingBaseSizeType.MEDIUM,
        FuelingBaseSizeType.MEDIUM,
        FuelingBaseSizeType.SMALL,
        FuelingBaseSizeType.SMALL,
        FuelingBaseSizeType.SMALL,
        FuelingBaseSizeType.TINY
    };
    static int FuelingBase_Random_Smallish_Rover = -1;

    /// <summary>
    /// Builds a container at the lifted, grounded position holding a chevron marker and a base
    /// prefab. It registers the base on the radar, counts it in RemainingBases and
    /// MissionBasesTotal, and returns the container.
    /// </summary>
    public static GameObject PlaceBase(Transform parent, Vector3 pos)
    {
        pos = GenericSiteSpawner.OptionalSiteLifter(parent, pos);
        GenericSiteSpawner.LiftAndCastToGround(ref pos);

        var parentgo = new GameObject("GenericSiteSpawner.PlaceBase();");
        parentgo.transform.SetParent(parent);
        parentgo.transform.position = pos;
        GameObject chevron = GameObject.Instantiate(GenericSiteSpawner.chevron_base_prefab);
        chevron.transform.SetParent(parentgo.transform);
        chevron.transform.localPosition = Vector3.zero;

        GenericSiteSpawner.RemainingBases++;
        STATE.MissionBasesTotal++;

        // Runs once per capture. When RemainingBases reaches zero it shows a message, disables the
        // player and ends the mission as Completed after 2 seconds. Otherwise it announces the
        // remaining count after 1 second.
        Action OnCapture = delegate
        {
            GenericSiteSpawner.RemainingBases--;
            Statistics.TotalBasesCaptured++;
            STATE.MissionBasesCaptured++;

            GameObject.Destroy(chevron);
            if (GenericSiteSpawner.RemainingBases <= 0)
            {
                SlidingMessage.Create("GOOD JOB!");
                Game1.DisablePlayer();
                CallAfterDelay.Create(2f, delegate
                {
                    Game1.GameOver(MissionStatusType.Completed);
                });
            }
            else
            {
                SlidingMessage.Create("BASE CAPTURED!");

                CallAfterDelay.Create(1f, delegate
                {
                    SlidingMessage.Create((string.Format("ONLY {0} MORE TO GO!", GenericSiteSpawner.RemainingBases)));
                });
            }
        };

        // The base prefab is expected to carry a PlayerInteractableCapturable. Without it
        // GetComponent returns null and the OnCapture assignment below throws.
        GameObject site = GameObject.Instantiate(GenericSiteSpawner.ResourceLoadBase());
        site.transform.SetParent(parentgo.transform);
        site.transform.localPosition = Vector3.zero;
        PlayerInteractableCapturable pic = site.GetComponent<PlayerInteractableCapturable>();
        RadarDisc1Controller.Instance.AddLandingSite(site.transform);

        // Removes this site's radar blip before the shared capture logic runs.
        pic.OnCapture = delegate
        {
            RadarDisc1Controller.Instance.DestroyBlipWatchingMe(site.transform);
            OnCapture();
        };


        return parentgo;
    }


    /// <summary>
    /// Same container and ground placement as PlaceBase, but it touches no counters and sets no
    /// capture callback. The site is registered on the radar as a fueling site.
    /// </summary>
    public static GameObject PlaceFuel(Transform parent, Vector3 pos)
    {
        pos = GenericSiteSpawner.OptionalSiteLifter(parent, pos);
        GenericSiteSpawner.LiftAndCastToGround(ref pos);


        var parentgo = new GameObject("GenericSiteSpawner.PlaceFuel();");
        parentgo.transform.SetParent(parent);
        parentgo.transform.position = pos;

        GameObject chevron = GameObject.Instantiate(GenericSiteSpawner.chevron_fuel_prefab);
        chevron.transform.SetParent(parentgo.transform);
        chevron.transform.localPosition = Vector3.zero;

        GameObject site = GameObject.Instantiate(GenericSiteSpawner.ResourceLoadFuel());
        site.transform.SetParent(parentgo.transform);
        site.transform.localPosition = Vector3.zero;

        RadarDisc1Controller.Instance.AddFuelingSite(site.transform);


        return parentgo;
    }

    /// <summary>
    /// Calls Resources.Load on every read.
    /// </summary>
    public static GameObject chevron_base_prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/chevron_base_prefab");
        }
    }

    static GameObject chevron_fuel_prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/chevron_fuel_prefab");
        }
    }

    /// <summary>
    /// Call before a game's sites are spawned so base counts from an earlier mission don't carry
    /// over. Clearing the lifter makes the getter reinstall the identity function.
    /// </summary>
    public static void InitGame()
    {
        GenericSiteSpawner.RemainingBases = 0; // need to track this externally for score purposes, don't want to check every frame for thie component
        GenericSiteSpawner._OptionalSiteLifter = null;
    }

    /// <summary>
    /// Marks the game as still loading, yields one frame, and marks it again before gathering
    /// candidates.
    /// </summary>
    IEnumerator Start()
    {
        Game1.SetStillLoading();

        yield return null;

        Game1.SetStillLoading();


        {
            List<Transform> tr = new List<Transform>();
            if (this.GetOnlyLeafChildren)
            {
                // GetComponentsInChildren includes this object's own transform, which counts as a
                // leaf only when it has no children.
                foreach (var child in GetComponentsInChildren<Transform>())
                {
                    if (child.childCount == 0)
                    {
                        tr.Add(child);
                    }
                }
            }
            else
            {
                for (int i = 0; i < transform.childCount; i++)
                {
                    tr.Add(transform.GetChild(i));
                }

                /// now look for demo-scene prefabbed crap to use
                SiteMarker[] markers = FindObjectsOfType<SiteMarker>();
                foreach (SiteMarker k in markers)
                {
                    tr.Add(k.transform);
                }
            }

            // Greedy filter in list order: a candidate is kept only if it is at least 5 units
            // sideways from every position kept so far. For points at x = 0, 3 and 6, it keeps 0
            // and 6. Every candidate's GameObject is destroyed whether kept or not, so only the
            // positions remain.
            List<Vector3> ValidPositions = new List<Vector3>();
            for (int i = 0; i < tr.Count; i++)
            {
                var pos = tr[i].position;
                var valid = true;

                for (int j = 0; j < ValidPositions.Count; j++)
                {
                    var dif = pos - ValidPositions[j];
                    dif.y = 0f;
                    if (dif.magnitude < GenericSiteSpawner.GlobalSiteDeconflictionRadius)
                    {
                        valid = false;
                        break;
                    }
                }

                if (valid)
                {
                    ValidPositions.Add(pos);
                }

                Destroy(tr[i].gameObject);
            }

            /// sanity wait
            yield return null;


            /// unsorted/random pick positions
            Vector3[] positions = ValidPositions.ToArray();

            // Swaps each slot with a random slot anywhere in the array, mixing the order before
            // positions are handed out.
            for (int i = 0; i < positions.Length; i++)
            {
                int idx = UnityEngine.Random.Range(0, positions.Length);
                if (i != idx)
                {
                    var tmp = positions[i];
                    positions[i] = positions[idx];
                    positions[idx] = tmp;
                }
            }

            int nextPos = 0;
            string s_ErrorMessage = string.Format("GenericSiteSpawner: ran out of positions! (only had {0})", positions.Length);


            {
                // If a MinimumLandableEntityCount exists, any shortfall of bases plus fuel sites
                // below its minimum becomes extra fuel sites in DSM. For example, minimum 6, 3
                // bases and 1 fuel site give 2 more fuel sites.
                MinimumLandableEntityCount mlec = FindObjectOfType<MinimumLandableEntityCount>();
                if (mlec)
                {
                    int unmetLandableEntityDemand = mlec.MinLandableEntityCount;

                    /// setting these counters to >0 SHOULD have created such things
                    /// w/NOT-rng, that is, if positions are available
                    {
                        unmetLandableEntityDemand -= DSM.GSS_NumberOfCapturableBases.iValue;
                        unmetLandableEntityDemand -= DSM.GSS_NumberOfFuelingSites.iValue;
                    }

                    if (unmetLandableEntityDemand > 0)
                    {
                        DSM.GSS_NumberOfFuelingSites.iValue += unmetLandableEntityDemand;
                    }
                }
            }


            int bases2Make = DSM.GSS_NumberOfCapturableBases.iValue;
            int fuels2Make = DSM.GSS_NumberOfFuelingSites.iValue;

            // Each pass places one base and then one fuel site while any remain, using one
            // shuffled position per site. If positions run out, it logs the error and stops with
            // the rest unplaced. For example, 2 bases, 3 fuel sites and 4 positions give base,
            // fuel, base, fuel, then the error.
            while (bases2Make > 0 || fuels2Make > 0)
            {
                if (nextPos >= positions.Length)
                {
                    Debug.LogError(s_ErrorMessage);
                    break;
                }

                if (bases2Make > 0)
                {
                    GenericSiteSpawner.PlaceBase(transform, positions[nextPos]);
                    bases2Make--;
                    nextPos++;
                }

                if (nextPos >= positions.Length)
                {
                    Debug.LogError(s_ErrorMessage);
                    break;
                }

                if (fuels2Make > 0)
                {
                    GameObject placedFuelSite = GenericSiteSpawner.PlaceFuel(transform, positions[nextPos]);
                    Vector3 placedPos = placedFuelSite.transform.position;
                    // Every fuel site also becomes a ground player spawn 1.2 units above it.
                    Game1.PlayerSpawns.AddGround(placedPos + Vector3.up * 1.2f, -1);
                    fuels2Make--;
                    nextPos++;
                }
            }

        }
    }

    void OnGUI()
    {
        if (Escape.AreaAvailable())
        {
            Rect baseCountRect = MR.SR(0.01f, 0.01f, 0.25f, 0.1f);
            // Drops the plural S only for exactly one, giving "BASE: 1" but "BASES: 0".
            GUI.Label(baseCountRect, string.Format("BASE{0}: {1}", (GenericSiteSpawner.RemainingBases == 1) ? string.Empty : "S", GenericSiteSpawner.RemainingBases), OurStyles.LABELCJ(14));
        }
    }


    /// <summary>
    /// Static, so all spawners share it. PlaceBase and the capture callback change it, and InitGame
    /// resets it.
    /// </summary>
    static int RemainingBases = 0;
}
