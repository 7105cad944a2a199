/*
 * Tuning for one golf club: speed-to-force scale and the upward lift added to the strike
 * direction.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


[CreateAssetMenu]
public class GolfClubConfiguration : ScriptableObject
{
    public float SpeedToForceMultiplier;
    public float Luft;
}
