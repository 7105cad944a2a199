/*
 * Keeps this object's whole root hierarchy alive across scene loads; the root is used because
 * DontDestroyOnLoad applies to root objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MarkDontDestroyOnLoad : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(transform.root.gameObject);
    }
}
