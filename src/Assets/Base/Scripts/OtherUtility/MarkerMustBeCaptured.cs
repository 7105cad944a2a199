/*
 * Tags an object as one that must be captured: it appends a running count to the object's name and
 * carries a replaceable capture test.
 */
using System;
using UnityEngine;

public class MarkerMustBeCaptured : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance and never reset here, so the numbers keep counting up.
    /// </summary>
    static int instanceCounter = 0;

    /// <summary>
    /// The default test reports not captured until another delegate is assigned.
    /// </summary>
    public Func<bool> HasBeenCaptured = () => { return false; };

    void Awake()
    {
        instanceCounter++;
        this.name += "MarkerMustBeCaptured: "+ instanceCounter;
    }
}
