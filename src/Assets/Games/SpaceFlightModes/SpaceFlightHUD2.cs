/*
 * Shows the flight HUD's warning lamps and plays matching audio alerts for one tracked rigidbody.
 * Create loads the HUD scene and stores the body in a static field that every instance reads;
 * Update does nothing until it is set, and OnDisable clears it. Each frame computes a shared blink
 * phase first, then runs four checks: attitude, uneven ground, descent toward terrain and high
 * altitude. Each audible alert has its own cooldown, so a lasting condition repeats its sound at
 * most once per ten seconds while the lamps keep blinking.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpaceFlightHUD2 : MonoBehaviour {
    public Image WarningDescentRateRed;
    public Image WarningDescentRateYellow;
    public Image WarningHighAltitude;
    public Image WarningUnevenGround;
    public Image WarningHighBankAngle;
    public Image WarningUnusualAttitude;
    /// <summary>
    /// Static so that Create, which runs before the HUD scene's components exist, can hand the body
    /// to them.
    /// </summary>
    static Rigidbody rb;
    private const float CooldownTimer = 10.0f;

    public static void Create(Rigidbody _rb) {
        STATE.GotoScene("SpaceFlightHUD2",true,false);
        rb = _rb;
        // Cleared so a reading from an earlier flight does not trigger the uneven-ground warning
        // at the start.
        DSM.SpaceFlightGroundUnevenness.fValue = 0.0f;
    }
    void Awake() {
        // Unassigned images are replaced by new child images, so later code can set enabled
        // without null checks.
        WarningDescentRateRed = Warning(WarningDescentRateRed, nameof(WarningDescentRateRed)); WarningDescentRateYellow = Warning(WarningDescentRateYellow, nameof(WarningDescentRateYellow));
        WarningHighAltitude = Warning(WarningHighAltitude, nameof(WarningHighAltitude)); WarningUnevenGround = Warning(WarningUnevenGround, nameof(WarningUnevenGround));
        WarningHighBankAngle = Warning(WarningHighBankAngle, nameof(WarningHighBankAngle)); WarningUnusualAttitude = Warning(WarningUnusualAttitude, nameof(WarningUnusualAttitude));
    }
    // the scene's own image where one is assigned, else a new one on the HUD
    Image Warning(Image assigned, string name) {
        if(assigned) {
            return assigned;
        }
        var go = new GameObject(name);
        go.transform.SetParent(transform);
        return go.AddComponent<Image>();
    }
    void OnDisable() {
        rb = null;
    }
    void Update() {
        if(!rb) {
            return;
        }
        // Five blink cycles per second, lit for the first 60% of each; e.g. at Time.time 1.1 the
        // phase is 0.5, so the lamp is lit.
        blink = (Time.time * 5.0f % 1.0f)<0.6f;
        UpdateUnusualAttitude();
        UpdateUnevenGround();
        UpdateVerticalDescentWarnings();
        UpdateHighAltitude();

    }

    void UpdateHighAltitude() {
        this.WarningHighAltitude.enabled  = ServiceCeiling.EngineAttenuationIsActive;
    }

    float InvertedCooldown;
    void UpdateUnusualAttitude() {
        if(InvertedCooldown>0.0f) {
            InvertedCooldown-=Time.deltaTime;
        }
        bool high = false;
        bool inverted = false;
        // up.y is the cosine of the tilt from vertical: below 0 means upside down, below 0.333
        // means tilted beyond about 70 degrees.
        if(rb.transform.up.y<0.0f) {
            inverted = true;
        }
        else if(rb.transform.up.y<0.333f) {
            high = true;
        }
        WarningHighBankAngle.enabled  = high && blink;
        WarningUnusualAttitude.enabled = inverted && blink;
        // Both attitude conditions share one sound and one cooldown.
        if(inverted || high) {
            if(InvertedCooldown<=0.0f) {
                AUDIO.PlayUnusualAttitude();
                InvertedCooldown = CooldownTimer;
            }
        }
    }

    float UnevenCooldown;
    void UpdateUnevenGround() {
        if(UnevenCooldown>0.0f) {
            UnevenCooldown-=Time.deltaTime;
        }
        bool unev = false;
        if(DSM.SpaceFlightGroundUnevenness.fValue > 1.0f) {
            unev = true;
        }
        // Uneven ground warns only while sinking faster than 0.25, within 5 of the ground by radar
        // altitude, and at a total speed of at most 3 (squared speed 9).
        if(rb.velocity.y>-0.25f) {
            unev = false;
        }
        if(DSM.SpaceFlightRadarAltitude.fValue >5.0f) {
            unev = false;
        }
        if(rb.velocity.sqrMagnitude >9.0f) {
            unev = false;
        }
        this.WarningUnevenGround.enabled = unev && blink;
        if(unev && UnevenCooldown <= 0.0f) {
            AUDIO.PlayUnusualAttitude();
            UnevenCooldown  = CooldownTimer;
        }
    }

    float DescentCooldown=0.0f;
    private const float DwellDescentCooldown = 2.0f;
    float DwellDescentWarning=0.0f;

    bool blink;
    void UpdateVerticalDescentWarnings() {
        if(DescentCooldown>0.0f) {
            DescentCooldown-=Time.deltaTime;
        }
        if(DwellDescentWarning>0.0f) {
            DwellDescentWarning-=Time.deltaTime;
        }
        // Only EGPWS level 1 enables the descent check; any other level hides both lamps and skips
        // it.
        if(DSM.SpaceFlightStabilityEGPWSLevel.iValue != 1) {
            WarningDescentRateRed.enabled = false;
            WarningDescentRateYellow.enabled = false;
            return;
        }
        bool dangerousdescent = false;
        Vector3 loc = rb.position + Vector3.down*2.5f;
        Vector3 vxy = rb.velocity;
        vxy.y = 0.0f;
        // Rotating the horizontal velocity 90 degrees about Y gives a sideways direction. A random
        // offset from -1 to 1 along it moves the ray origin each frame, so over time the ray
        // sweeps a strip under the craft.
        vxy = Quaternion.Euler(0,90f,0) * vxy;
        vxy = vxy.normalized * (UnityEngine.Random.value*2.0f -1.0f);
        loc = loc + vxy;
        const float ForwardMult = 2.5f;
        float xz = Mathf.Abs(rb.velocity.x) + Mathf.Abs(rb.velocity.z);
        var desc = rb.velocity.y;
        // The craft counts as falling while its vertical speed is below a quarter of the
        // horizontal speed sum; e.g. moving at 8 east while climbing at 1 still qualifies, because
        // 1 is less than 2.
        var margin = xz/4.0f;
        var fall = (desc < margin);
        if(fall) {
            Ray myray = new Ray(loc,rb.velocity);
            float vel = rb.velocity.magnitude;
            // Only above speed 5, looking ahead speed times 2.5 along the velocity; e.g. a speed
            // of 10 gives a 25-unit ray.
            if(vel>5.0f) {
                float lookaheaddistance = vel*ForwardMult;
                RaycastHit rayInfo;
                if(Physics.Raycast(myray,out rayInfo,lookaheaddistance,MyLayers.MaskNotPlayer)) {
                    DSM.SpaceFlightDebug1.Value = rayInfo.collider.name;
                    dangerousdescent = true;
                }
            }
        }
        if(dangerousdescent) {
            // Each hit holds the lamp on for two seconds after the last detection, and blink
            // alternates it between red and yellow.
            DwellDescentWarning = DwellDescentCooldown;
            if(DescentCooldown<=0.0f) {
                AUDIO.PlayAltitudeWarning();
                DescentCooldown = CooldownTimer;
            }
        }
        WarningDescentRateRed.enabled = ((DwellDescentWarning > 0.0f) && (blink));
        WarningDescentRateYellow.enabled = ((DwellDescentWarning > 0.0f) && (!blink));
    }
}
