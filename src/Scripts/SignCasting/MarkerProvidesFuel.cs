/*
 * Appends a running count to the object's name, kept separately from other marker counters, to tag
 * it as providing fuel.
 */
using UnityEngine;

public class MarkerProvidesFuel : MonoBehaviour
{
    static int instanceCounter = 0;
    
    void Awake()
    {
        instanceCounter++;
        this.name += "MarkerProvidesFuel: " + instanceCounter;
    }
}
