using UnityEngine;


/// <summary>
/// Probably used to mark random spawn points that are limited in how they  can be
/// used.
/// </summary>
public class SpaceFlightSpawnPointProperties : MonoBehaviour
{
    /// <summary>
    /// GetKey checks DisallowPlayerHere first, so that flag outranks this one.
    /// </summary>
    public bool DisallowBaseHere;

    public bool DisallowPlayerHere;
}
