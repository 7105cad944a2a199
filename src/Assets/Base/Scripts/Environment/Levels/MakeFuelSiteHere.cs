/*
 * Turns a scene marker into a fuel site: on Start it asks GenericSiteSpawner.PlaceFuel for a site
 * at its own position, optionally pins the site there, and then removes itself so this runs only
 * once; in the editor it draws cyan boxes showing where the site goes.
 */
using UnityEngine;

public class MakeFuelSiteHere : MonoBehaviour
{
    public bool PutLifterUnderneath = false;

    public bool DoNotCast = false;

    void Start()
    {
        if (PutLifterUnderneath)
        {
            // This sets a member on the GenericSiteSpawner type rather than on this instance, and
            // nothing here resets it.
            GenericSiteSpawner.OptionalSiteLifter = GeometryHelpers.MakeRandomHeightCubeStand;
        }

        var it = GenericSiteSpawner.PlaceFuel(transform.parent, transform.position);
        // When set, the returned object is moved back to exactly this marker's position,
        // overriding wherever PlaceFuel put it.
        if (DoNotCast)
        {
            it.transform.position = transform.position;
        }
        Destroy(this);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        // Five wire slabs, 5 × 0.5 × 0.8, spaced 0.9 apart along forward from -2 to +2.
        for (int i = -2; i <= 2; i++)
        {
            Gizmos.DrawWireCube(transform.position + Vector3.forward * 0.9f * i, new Vector3(5, 0.5f, 0.8f));
        }
    }
}
