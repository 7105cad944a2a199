/*
 * Makes an otherwise empty level object and registers a single air spawn point 5 units up with
 * facing 0.
 */
using System;
using UnityEngine;
using Object = System.Object;

public class MakeTetheredLevel1 : MonoBehaviour
{
    public static MakeTetheredLevel1 Create()
    {
        var siteInfo = new GameObject("MakeTetheredLevel1.Create();").AddComponent<MakeTetheredLevel1>();
        Game1.PlayerSpawns.AddAir(Vector3.up*5f, 0f);
        return siteInfo;
    }

}
