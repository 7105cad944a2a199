using UnityEngine;

[CreateAssetMenu]
public class Texture2DCollection : ScriptableObject
{
    public Texture2D[] Texture2Ds;
}
