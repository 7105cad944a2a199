/*
 * A lazily created singleton collects registered SurveillanceCamera components. Each frame it
 * enables at most one of them: the first in registration order whose LookTarget lies within its
 * Radius of the player. All cameras are disabled when the settings flag is off or no camera is in
 * range. Enabled states are written only when the chosen index changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class SurveillanceController:MonoBehaviour
{
    static SurveillanceController _Instance;
    public static SurveillanceController Instance
    {
        get
        {
            // The Unity object truth test is also false for a destroyed controller, so a new one
            // is created in that case.
            if (!_Instance)
                _Instance = new GameObject("SurveillanceController").AddComponent<SurveillanceController>();
            return _Instance;
        }
    }

     List<SurveillanceCamera> AllCameras;

    public static void AddMe(SurveillanceCamera sc)
    {
        if (Instance.AllCameras == null)
            Instance.AllCameras = new List<SurveillanceCamera>();
        Instance.AllCameras.Add(sc);
    }

    /// <summary>
    /// -2 never equals a computed index, which is -1 or higher, so the first Update that finds a
    /// player writes every camera's state.
    /// </summary>
    int lastActiveCamera = -2;//so we start turning off/on
    void Update()
    {
        if (AllCameras == null)
            return;

        if (!STATE.ThePlayer)
            return;
        Vector3 playerPosition = STATE.ThePlayer.transform.position;
        int activeCamera = -1;
        for (int i = 0; i < AllCameras.Count; i++)
        {
            SurveillanceCamera sc = AllCameras[i];
            // Destroyed cameras are skipped but stay in the list, so the indices stay stable.
            if(sc)
            if ((sc.LookTarget.position - playerPosition).sqrMagnitude < (sc.Radius * sc.Radius))
            {
                activeCamera = i;
                break;
            }
        }

        if (!DSM.Settings.SpaceFlightEnableSurveillanceCameras.bValue)
            activeCamera = -1;

        // Skipping unchanged frames avoids setting enabled on every camera every frame.
        if (activeCamera != lastActiveCamera)
        {
            lastActiveCamera = activeCamera;
            for (int i = 0; i < AllCameras.Count; i++)
            {
                SurveillanceCamera sc = AllCameras[i];
                bool on = i == lastActiveCamera;
                if (sc)
                    sc.enabled = on;
            }
        }
    }
}
