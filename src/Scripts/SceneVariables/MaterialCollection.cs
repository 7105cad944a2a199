/*
 * An asset that holds an array of materials, which the Assets > Create menu can create.
 */
using UnityEngine;

[CreateAssetMenu]
public class MaterialCollection : ScriptableObject
{
    public Material[] Materials;

}
