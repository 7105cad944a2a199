using UnityEngine;

/// <summary>
/// used to turned on and off bases at each base site.  The existence
/// of one of these at level scale on any transform is meant to denote
/// that this level should re-place bases at spawn points.
/// </summary>
public class SpaceFlightPlayerSpawnLevelWideControl : MonoBehaviour
{
    /// <summary>
    /// A list of which base model to use.  Send an empty list is going to suppress bases.
    /// </summary>
    public GameObjectCollection PossibleBases;

    // not sure if this is still used or not.
    public float RadiusOverride = 0.0f;

}
