/*
 * An empty marker component; its presence on an object is all it carries.
 */
using UnityEngine;

public class ChevronIdentifier : MonoBehaviour
{
}
