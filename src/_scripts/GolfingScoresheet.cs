/*
 * Handles club strikes on golf balls. On a collision with a Golfball it counts a stroke under the
 * ball's name, rebinds the ball's OnSunk to report here, and pushes the ball using the selected
 * club's settings. A 0.5 second debounce keeps one contact from scoring several strokes. Update
 * keeps a sorted name list, and OnGUI draws each ball's stroke count, green once sunk.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;



public class GolfingScoresheet : MonoBehaviour
{
    /// <summary>
    /// Strokes per ball, keyed by GameObject name, so balls sharing a name share a count.
    /// </summary>
    Dictionary<string, int> BallStrokeDict;
    Dictionary<string, bool> FinishedBalls;

    string[] SortedKeys;
    /// <summary>
    /// -1 makes the first Update build the sorted list even when no balls exist. The list is
    /// rebuilt only when the number of keys changes; counts are read live.
    /// </summary>
    int sortLen = -1;
    float DebounceCooldown = 0;


    /// <summary>
    /// Returns an existing sheet when there is one, so a GameObject gets at most one.
    /// </summary>
    public static GolfingScoresheet AttachOnlyOne(GameObject go)
    {
        var x = go.GetComponent<GolfingScoresheet>();
        if (!x)
        {
            x = go.AddComponent<GolfingScoresheet>();
        }

        return x;
    }

    // Use this for initialization
    void Start()
    {
        BallStrokeDict = new Dictionary<string, int>();
        FinishedBalls = new Dictionary<string, bool>();

        // golfClubConfiguration stays null until the selector's Start delivers the first club.
        GolfClubSelector.Attach(this.gameObject, delegate (GolfClubConfiguration cfg)
        {
            golfClubConfiguration = cfg;
        });
    }

    void Update()
    {
        if (DebounceCooldown > 0f)
        {
            DebounceCooldown -= Time.deltaTime;
        }


        if (BallStrokeDict != null)
        {
            var keys = BallStrokeDict.Keys;
            if (keys.Count != sortLen)
            {
                sortLen = keys.Count;

                SortedKeys = new string[keys.Count];

                BallStrokeDict.Keys.CopyTo(SortedKeys, 0);
                Array.Sort(SortedKeys);
            }
        }
    }

    GolfClubConfiguration golfClubConfiguration;
    void OnCollisionEnter(Collision collision)
    {
        // A hit within 0.5 seconds of the last scored one is ignored entirely.
        if (DebounceCooldown > 0f) return;
        foreach (ContactPoint contact in collision)
        {
            var gb = contact.otherCollider.GetComponent<Golfball>();

            if (gb)
            {
                var name = gb.name;

                // Each hit replaces the ball's OnSunk, including the factory's logging default, so
                // sinking reports this sheet's stroke count for that name.
                Action<string> SetupCallback = sx =>
                {
                    gb.OnSunk = delegate
                    {
                        this.BallHasBeenSunk(sx);
                    };
                };
                SetupCallback(name);


                // TryGetValue leaves 0 for a new ball, so its first hit records 1.
                int strokes = 0;
                this.BallStrokeDict.TryGetValue(name, out strokes);
                this.BallStrokeDict[name] = strokes + 1;

                DebounceCooldown = 0.5f;


                POIFinder.instance.SpecifyTrackedTargetTransform(gb.transform, Color.white);

                var rb = gb.GetComponent<Rigidbody>();
                if (rb)
                {
                    // Only the speed along the contact normal counts. A relative velocity of
                    // (3,0,4) against a normal of (0,0,1) gives 4, so the force is 4 ×
                    // SpeedToForceMultiplier.
                    var spd = Mathf.Abs(Vector3.Dot(collision.relativeVelocity, contact.normal));

                    var force = spd * golfClubConfiguration.SpeedToForceMultiplier;

                    var contactNormal = -contact.normal;
                    // Luft tilts the push upward. Normalizing keeps the force size, so a push of
                    // (1,0,0) with Luft 1 becomes about (0.71,0.71,0), a 45° launch at the same
                    // force.
                    contactNormal += Vector3.up * golfClubConfiguration.Luft;
                    /// NOTE: if we don't normalize, we solve for okay-putting, but nuke drive!
                    contactNormal = contactNormal.normalized;


                    rb.AddForce(contactNormal * force);
                }

                // Only the first golf-ball contact in the collision is handled.
                break;
            }
        }
    }

    /// <summary>
    /// The name is always in BallStrokeDict here, because the callback is set only while a stroke
    /// is being recorded.
    /// </summary>
    void BallHasBeenSunk(string ballName)
    {
        FinishedBalls[ballName] = true;

        string s = string.Format("Ball {0} sunk with {1} strokes!", ballName, this.BallStrokeDict[ballName]);
        SlidingMessage.Create(s).SetDwellTime(10f);
    }

    void OnGUI()
    {
        if (SortedKeys != null)
        {
            for (int i = 0; i < SortedKeys.Length; i++)
            {
                string key = SortedKeys[i];
                int strokes = BallStrokeDict[key];

                GUI.color = Color.white;
                if (FinishedBalls.ContainsKey(key))
                {
                    GUI.color = Color.green;
                }

                // Rows start at 12% of screen height and step down 4% per ball in sorted name
                // order.
                Rect r = MR.SR(0.01f, 0.12f + 0.04f * i, 0.15f, 0.04f);
                GUI.Label(r, string.Format("{0}: {1}", key, strokes), OurStyles.LABELLJ(10));
            }
        }
    }
}
