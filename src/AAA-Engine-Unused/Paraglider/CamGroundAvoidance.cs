/*
 * Tracks how close the camera is to any collider and passes a rising or decaying upwardness value
 * to a callback every frame.
 */
using System;
using UnityEngine;

public class CamGroundAvoidance : MonoBehaviour
{
	System.Action<float> overlapCallback;
  float upwardness;
  const float RateDeflectUpwards = 3f;
const float RateOfReturn = 1f;
  static public CamGroundAvoidance Attach(GameObject camGO, Action<float> overlapCallback)
	{
		var ret = camGO.AddComponent<CamGroundAvoidance>();
		ret.overlapCallback = overlapCallback;
		return ret;
	}
  void Update()
  {
    const float radiusCenterObserved = 3;
    const float radiusSensitiveCheck = radiusCenterObserved + 1;
    // Within 3 units upwardness rises by 3 per second. Between 3 and 4 units it holds steady,
    // which gives a margin against flicker. Beyond 4 units it decays in proportion to its own
    // value, e.g. 3 drops to 2.7 in 0.1 s.
    if (Physics.CheckSphere(transform.position, radiusCenterObserved)) {
      upwardness += RateDeflectUpwards * Time.deltaTime;
    }
    else if (false == Physics.CheckSphere(transform.position, radiusSensitiveCheck)) {
      upwardness += -upwardness * Time.deltaTime * RateOfReturn;
    }
    overlapCallback(upwardness);
  }
}
