using UnityEngine;

// Marks a spot in a level; it has no behaviour of its own.
public class SpotMarkerGizmo : MonoBehaviour
{
}
