using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// This HUD attempts to draw a radar blip for all the bases.
/// </summary>
public class SpaceFlightRadar1 : MonoBehaviour
{
    #region accessors
    /// <summary>
    /// A lazy singleton, created on first access.
    /// </summary>
    static SpaceFlightRadar1 _Instance;

    public static SpaceFlightRadar1 Instance
    {
        get
        {
            if (!_Instance)
            {
                // Blips is set only on this path. An instance created any other way keeps Blips
                // null, and Suppressed hides it.
                _Instance = new GameObject("SpaceFlightRadar1.Instance;").AddComponent<SpaceFlightRadar1>();
                _Instance.Blips = new List<BlipEntry>();
            }
            return _Instance;
        }
    }
    #endregion

    #region utils
    void Add(BlipEntry blip) {
        Blips.Add(blip);
    }
    #endregion

    #region statics
    /// <summary>
    /// Until this is called, Suppressed returns true and nothing updates or draws.
    /// </summary>
    public static void SupplyPlayerTransform(Transform player, Camera cam)
    {
        Instance.ThePlayer = player;
        Instance.TheCamera = cam;
    }

    /// <summary>
    /// GetVisible is called every Update, but only for blips more than about 14.1 units away
    /// horizontally.
    /// </summary>
    public static void AddBlipTransform(Transform TheTransform, Func<bool> GetVisible)
    {
        Instance.Add(new BlipEntry(TheTransform, GetVisible));
    }
    #endregion

    #region inner-types
    /// <summary>
    /// List of blips we are tracking.
    /// </summary>
    List<BlipEntry> Blips;
    public class BlipEntry
    {
        public Transform TheTransform;
        public Func<bool> GetVisible;
        // optionally cache a visibility decision
        public bool DecidedVisible;
        // optionally cache where this is in the camera frustrum
        public float ProjectedX;
        // optionally cache if this is closest
        public bool IsClosest;
        // optionally cache the distance squared
        public float DistanceSquared;
        // optionally cache the texture to draw
        public Texture2D t2d;
        // optionally cache whether we should display the distance
        public bool DisplayDistance;
        // optionally cache what to display
        public int DistanceReadout;

        public BlipEntry(Transform TheTran, Func<bool> GetViz)
        {
            TheTransform = TheTran;
            GetVisible = GetViz;
        }

    }
    #endregion

    #region attachment
    /// <summary>
    /// This transform is the player, gets updated each frame, everything connects
    /// to this.
    /// </summary>
    Transform ThePlayer;

    /// <summary>
    /// gives the instance the camera used for the view from the player.  This is
    /// needed just for the field of view, which is used to figure where to place
    /// the reading in screen space.
    /// </summary>
    Camera TheCamera;

    /// <summary>
    /// Re-enabling stays suppressed until SupplyPlayerTransform is called again.
    /// </summary>
    void OnDisable()
    {
        ThePlayer = null;
    }
    #endregion

    #region utils
    /// <summary>
    /// determines if the HUD is in a mood to show up at all.
    /// </summary>
    /// <returns></returns>
    bool Suppressed()
    {
        if (!ThePlayer)
            return true;
        if (Blips == null)
            return true;
        // up.y is the cosine of the tilt, so 0.5 corresponds to 60°.
        if (ThePlayer.transform.up.y < 0.5f)
            // this means the player is tilted past 60 degrees, which
            // will mean some part of the instrument will be out of frame even
            // on an android phone.
            return true;

        return false;
    }

    /// <summary>
    /// Accumulates how much the readout doesn't get updated for purposes of 
    /// throttling the update intervals.
    /// </summary>
    float DigitalDisplayUpdateYet = 0.0f;
    const float DigitalDisplayUpdateInterval = 0.35f;


    void Update () {
        if (Suppressed())
            return;


        bool displayUpdateYes = false;
        // we are going to intermittently update the digital display to help
        // keep it from being an unreadable, high contrast fizzball
        DigitalDisplayUpdateYet += Time.deltaTime;
        // Subtracting rather than zeroing carries the leftover time, e.g. a 0.4 s frame leaves
        // 0.05.
        if (DigitalDisplayUpdateYet >= DigitalDisplayUpdateInterval)
        {
            DigitalDisplayUpdateYet -= DigitalDisplayUpdateInterval;
            displayUpdateYes = true;
        }

        // calculate how wide the screen is.
        float FrustrumHalfWidth = Screen.width * TheCamera.fieldOfView / Screen.height;

        // adjust for banking rotation
        float bank = ThePlayer.eulerAngles.z;
        // eulerAngles.z runs 0..360, and cos treats 300 and -60 alike. With the tilt check above,
        // a pure bank keeps this factor at 0.5 or more.
        FrustrumHalfWidth *= Mathf.Cos(bank * Mathf.Deg2Rad);

        // and again, adjust for heading
        float heading = ThePlayer.eulerAngles.y;

        // These reset every frame, so blips within the distance cutoff are never drawn or chosen
        // as closest.
        foreach (BlipEntry b in Blips)
        {
            // defaults
            b.IsClosest = false;
            b.DecidedVisible = false;
            b.DisplayDistance = false;


            Vector3 delta = b.TheTransform.position - ThePlayer.position;
            // treat y as though it is positive up instead of the default positive into 
            // the screen case
            delta.y = -delta.y;

            // look up the texture to draw here.
            b.t2d = LAZY.t2d_radar_pip_flat;
            // After the flip, delta.y < -5 means the target is more than 5 units above the player.
            if (delta.y < -5.0f)
                b.t2d = LAZY.t2d_radar_pip_up;
            if (delta.y > 5.0f)
                b.t2d = LAZY.t2d_radar_pip_down;

            // From here on, distance and bearing are horizontal only.
            delta.y = 0.0f;
            b.DistanceSquared = delta.sqrMagnitude;

            // 200 is a squared distance, about 14.1 units.
            if (b.DistanceSquared > 200.0f)
            {
                b.DecidedVisible = b.GetVisible();

                // figure out the heading.
                float atan = Mathf.Atan2(delta.x, delta.z)*Mathf.Rad2Deg;

                // DeltaAngle returns -180..180, so heading wraparound at 0/360 is handled.
                float deltaAngle = Mathf.DeltaAngle(heading, atan);

                // set it to edge
                if (deltaAngle < -FrustrumHalfWidth / 2)
                {
                    deltaAngle = -FrustrumHalfWidth / 2;
                }
                if (deltaAngle > FrustrumHalfWidth / 2)
                {
                    deltaAngle = FrustrumHalfWidth / 2;
                }

                // Clamping to ±half keeps ProjectedX in -0.5..0.5, i.e. on screen. e.g. with a
                // width of 100, a target 20° right gives 0.2.
                b.ProjectedX = deltaAngle / FrustrumHalfWidth;

                 // Blips pinned to an edge get no readout. The number refreshes only on throttled
                 // ticks and otherwise keeps its last value.
                 if (Mathf.Abs(b.ProjectedX) < 0.45f)
                {
                    if (displayUpdateYes)
                        b.DistanceReadout = (int)Mathf.Sqrt(b.DistanceSquared);

                    b.DisplayDistance = true;
                } else {
                    b.DistanceReadout = 0;
                }

            }

        }

        // now let's find the lamppost that is closest, and it's means.
        int iMinLamp = -1;
        float MinDistSq = 0.0f;

        for (int i = 0; i < Blips.Count; i++)
        {
            BlipEntry b = Blips[i];

            if (b.DecidedVisible)
            {
                // Only visible blips compete. Ties keep the earlier index.
                if (iMinLamp == -1 || b.DistanceSquared < MinDistSq)
                {
                    iMinLamp = i;
                    MinDistSq = b.DistanceSquared;
                }
            }
        }

        if (iMinLamp >= 0)
        {
            // this is closest.
            BlipEntry b = Blips[iMinLamp];
            b.IsClosest = true;
        }

    }
    #endregion

    #region Display
    /// <summary>
    /// Does the drawing part ogf the GUI, which is, it draws the radar pips!
    /// </summary>
    void OnGUI()
    {
        if (Suppressed())
            return;

        // ok, this is a scalar that scales the screen resolution
        // to pixels in this "radar" part
        float blipSize = MR.MINAXIS * 0.01f;

        // Two passes - draw everything except the closest first
        // then draw close stuff on top.
        for (int pass = 0; pass < 2; pass++)
        {
            bool isClosestPass = (pass == 1);

            foreach (BlipEntry b in Blips)
            {
                // Pass 0 draws the others and pass 1 draws the closest, so the closest ends up on
                // top.
                if (b.DecidedVisible && b.t2d && isClosestPass == b.IsClosest)
                {
                    // ok, now find where to plot this.
                    float size = blipSize;
                    if (b.IsClosest)
                    {
                        size *= 1.75f;
                    }

                    // lazily make a unit rect
                    Rect rr = new Rect(0, 0, size, size);
                    // y uses blipSize rather than size, so the enlarged closest pip stays centred
                    // on the same row.
                    rr.center = new Vector2(Screen.width / 2 + b.ProjectedX * Screen.width, blipSize);

                    // GUI.color is global state, so it is reset per blip because the label below
                    // may set it to half alpha.
                    GUI.color = Color.green;

                    GUI.DrawTexture(rr, b.t2d);

                    if (b.DisplayDistance)
                    {
                        // then we want to say something.
                        rr.y += rr.height;

                        Vector2 center = rr.center;

                        rr.width *= 6;
                        rr.height *= 2;

                        rr.center = center;

                        if (!isClosestPass)
                            GUI.color = new Color(0.0f, 1.0f, 0.0f, 0.5f);

                        // 0 means no value yet. A blip that has just come near the centre shows
                        // nothing until the next throttled tick.
                        if (b.DistanceReadout > 0)
                            STATE.GUILabelOutline(rr, "" + b.DistanceReadout, OurStyles.SEVENSEGMENTCJ(8));
                    }
                }
            }
        }
    }
    #endregion
}
