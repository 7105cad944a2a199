/*
 * Asset holding one mode's collision damage and healing settings, with helpers that turn
 * accumulated damage into a fraction and a fatal check.
 */
using UnityEngine;

[CreateAssetMenu]
public class Game1DamageConfig : ScriptableObject
{
    public string Description;

    [Tooltip("How much incoming velocity and/or damage is modified.")]
    public float DamageSensitivityMultiplier;
    [Tooltip("Impacts below this RelativeVelocity deal no damage.")]
    public float DamageThreshold;
    [Tooltip("Damage accumulated above this is fatal.")]
    public float MaximumDamageBeforeDeath;

    [Tooltip("Time before healing begins.")]
    public float TimeBeforeHealingBegins;
    [Tooltip("Rate of repair after the above time passes without damage.")]
    public float RateOfRepair;

    [Tooltip("Don't disregard multiple hits of damage.")]
    public bool ConsiderAllDamage = false;

    public bool CanTakeDamage()
    {
        // A zero or negative maximum turns damage off entirely, which is what Reset leaves in a
        // new asset.
        return MaximumDamageBeforeDeath > 0.0f;
    }

    public bool CanRepairDamage()
    {
        return RateOfRepair > 0.0f;
    }

    /// <summary>
    /// Return Fractional Damage
    /// </summary>
    public float GetFractionOfHealth(float damage)
    {
        if ((CanTakeDamage()) && (MaximumDamageBeforeDeath > 0.0f) )
        {
            // Example: damage 30 with a maximum of 100 gives 0.3, so the value grows with damage
            // taken; it is 0 whenever damage is off.
            return damage / MaximumDamageBeforeDeath;
        }
        return 0.0f;
    }

    /// <summary>
    /// Will this amount of damage lead to player death?
    /// </summary>
    public bool CheckIfThisDamageIsFatal(float damage)
    {
        if (CanTakeDamage())
        {
            // The test is >=, so damage exactly equal to the maximum is fatal; with damage off
            // this always answers false.
            if (damage >= MaximumDamageBeforeDeath)
            {
                return true;
            }
        }
        return false;
    }

    void Reset()
    {
        Description = name;
        DamageSensitivityMultiplier = 0.0f;
        DamageThreshold = 2;
        MaximumDamageBeforeDeath = 0.0f;
        TimeBeforeHealingBegins = 5.0f;
        RateOfRepair = 50.0f;
        ConsiderAllDamage = false;
    }
}
