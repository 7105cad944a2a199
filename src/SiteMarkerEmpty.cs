/*
 * Marker-only component; the cube level builder gathers each instance's transform as a possible
 * landing site.
 */
using UnityEngine;

public class SiteMarkerEmpty : MonoBehaviour
{
}
