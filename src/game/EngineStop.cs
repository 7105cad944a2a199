using UnityEngine;

// Landing on a collider with this turns altitude hold off.
public class EngineStop : MonoBehaviour
{
}
