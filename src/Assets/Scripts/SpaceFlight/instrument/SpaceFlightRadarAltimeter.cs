using System.Linq;
using UnityEngine;

public class SpaceFlightRadarAltimeter : MonoBehaviour
{
    Rigidbody rb;

    float age;
    const float RadarUpdateRate = 0.05f;
    const int NumRadials = 4;
    const float OutwardReach = 1.0f;
    const float MaxDistance = 100.0f;
    float[] altitudes;


    /// <summary>
    /// Create is the only place rb is assigned, and Update uses it unchecked.
    /// </summary>
    public static SpaceFlightRadarAltimeter Create(Rigidbody _rb)
    {
        SpaceFlightRadarAltimeter ret = new GameObject("SpaceFlightRadarAltimter.Create();").AddComponent<SpaceFlightRadarAltimeter>();
        ret.rb = _rb;
        return ret;
    }

    void Start()
    {
        DSM.SpaceFlightGroundUnevenness.fValue = 0;    
    }

    void Update()
    {
        age += Time.deltaTime;
        if (age >= RadarUpdateRate)
        {
            // Subtracting keeps a steady 20 Hz cadence.
            age -= RadarUpdateRate;
            // cast five rays - one to the center and 4 to the
            // ring

            if (altitudes == null)
                altitudes = new float[NumRadials+1];
            
            // i = 0 is the centre; i = 1..4 sit at 90°, 180°, 270° and 360° of world yaw, one unit
            // out, ignoring the body's rotation.
            for (int i = 0; i <= NumRadials; i++)
            {
                Vector3 origin = rb.transform.position;
                if (i > 0)
                {
                    float ang = (i*360.0f) / NumRadials;
                    origin = rb.transform.position + Quaternion.Euler(0,ang,0) * Vector3.forward * OutwardReach;                    
                }

                // note that this excludes players - I was afraid that this could fire on what was below it, but
                // that's not how it works and it's fine.
                RaycastHit rh;
                Ray r = new Ray(origin, Vector3.down);
                if (Physics.Raycast(r, out rh, MaxDistance, MyLayers.MaskNotPlayer))
                {
                    altitudes[i] = rh.distance;
                }
                else
                {
                    // if we didn't get a hit, just use a magic wall.
                    altitudes[i] = MaxDistance;
                }
            }

            // this tries to convey that the frame has shifted
            float min = Mathf.Min(altitudes);
            float max = Mathf.Max(altitudes);

            // A miss counts as 100, so a single miss among hits raises this toward 100.
            DSM.SpaceFlightGroundUnevenness.fValue = max - min;
            // assume the player is about a foot tall.
            DSM.SpaceFlightRadarAltitude.fValue = min - 0.3f;
            // Valid only if at least one ray hit, i.e. min < 99.5.
            DSM.SpaceFlightRadarAltitudeValid.bValue = min < (MaxDistance - 0.5f);

        }
    }
}
