/*
 * Moves the object up and down by up to one unit around its starting local position, with each
 * instance using a random rate of 1 to 1.4 radians per second.
 */
using UnityEngine;

public class ChevronBobberController : MonoBehaviour
{
	float BobbingRate;
  Vector3 origin;
  void Start()
  {
    BobbingRate = Random.Range(1f, 1.4f);
    origin = transform.localPosition;
  }
  void Update()
  {
    transform.localPosition = origin + Vector3.up * Mathf.Sin(Time.time * BobbingRate);
  }
}
