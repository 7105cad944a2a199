/*
 * A Start coroutine adds up frame time and destroys this GameObject once the total reaches
 * ageLimit seconds.
 */
using UnityEngine;
using System.Collections;

public class TTL : MonoBehaviour
{ 
    public float ageLimit = 2;
    IEnumerator Start()
    {
        float age = 0;
        while (age < ageLimit)
        {
            yield return null;
            age += Time.deltaTime;
        }
        GameObject.Destroy(gameObject);
    }
}
