/*
 * Asset setting a mode's gravity and control margins, with a margin that eases between the empty
 * and full fuel values.
 */
using UnityEngine;

[CreateAssetMenu]
public class Game1Difficulty : ScriptableObject
{
    const float G = 9.81f;  // acceleration in meters*sec^-2

    public string Description;

    public float Gravity;

    public float ControlMargin;
    public float ControlMarginNoFuel;

    public float EffectiveControlMargin
    {
        get
        {
            // Example: margins 2.5 empty and 2.0 full at half fuel give 2.25, which the altitude
            // limiter then adjusts through ref.
            float answer = Mathf.Lerp(ControlMarginNoFuel, ControlMargin, Game1.GetPlayerFuelFraction());
            AltitudePerformanceLimiter.LerpMeToUnityPowerLevel(ref answer);
            return answer;
        }
    }

    public float GravityMultiplier
    {
        // Example: the default 9.81 gives 1.0.
        get { return Gravity / G; }
    }

    void Reset()
    {
        Description = "<none>";
        Gravity = G;
        ControlMargin = 2.0f;
        ControlMarginNoFuel = 2.5f;
    }
}
