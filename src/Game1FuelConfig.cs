/*
 * Asset describing a mode's fuel tank, burn rates and refueling, read through Game1.FuelConfig,
 * for example by Game1.IsRefuelEverywhere.
 */
using UnityEngine;

[CreateAssetMenu]
public class Game1FuelConfig : ScriptableObject
{
    public string Description;

    [Tooltip("Time in seconds of fuel at full throttle.")]
    public float MaxFuelQuantity;
    [Tooltip("How much does full throttle require? Zero gives unlimited")]
    public float FuelBurnRate;
    [Tooltip("This is the baseline fuel use, idle engine.")]
    public float IdleFuelUse;

    [Tooltip("This enables refueling by landing on capturable bases too.")]
    public bool RefuelEverywhere;

    [Tooltip("How many seconds to refuel from completely empty to completely full.")]
    public float TimeToFullyRefuel;

    /// <summary>
    /// The gauge is hidden when burn rate is zero or negative.
    /// </summary>
    public bool ShowFuelGauge { get { return FuelBurnRate > 0.0f; } }

    void Reset()
    {
        Description = "<describe!>";
        // Defaults give 300 seconds at full throttle and a 5 second refill.
        MaxFuelQuantity = 300.0f;
        FuelBurnRate = 1.0f;
        IdleFuelUse = 0.0f;
        RefuelEverywhere = false;
        TimeToFullyRefuel = 5.0f;
    }
}
