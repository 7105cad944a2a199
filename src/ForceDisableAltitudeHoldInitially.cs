using UnityEngine;

// When present in the level, the player starts with altitude hold off.
public class ForceDisableAltitudeHoldInitially : MonoBehaviour
{
}
