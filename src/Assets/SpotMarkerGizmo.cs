using UnityEngine;

// Marks a spot (an editor gizmo in the original).
public class SpotMarkerGizmo : MonoBehaviour
{
}
