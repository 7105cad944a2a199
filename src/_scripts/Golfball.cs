/*
 * Golf ball behaviour. It makes sure a light Rigidbody and a zero-multiplier DamageProperties
 * exist, and plays a hit sound when a PlayerType1Controller touches it. On its first trigger entry
 * it plays the sunk sound, calls OnSunk, and schedules the level's end if it was the last ball,
 * then removes only this component.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;





public class Golfball : MonoBehaviour
{
    /// <summary>
    /// Makes only the first trigger entry count.
    /// </summary>
    bool Tripped = false;
    Rigidbody rb;

    public Action OnSunk;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        if (!rb)
        {
            Debug.LogWarning(GetType() + ".Start(): adding Rigidbody manually...");
            rb = gameObject.AddComponent<Rigidbody>();
            rb.mass = 0.01f;
            rb.drag = 0.1f;
            rb.angularDrag = 0.05f;
        }

        var dmgp = GetComponent<DamageProperties>();
        if (!dmgp)
        {
            dmgp = gameObject.AddComponent<DamageProperties>();
        }
        // Set to zero whether the component was found or added.
        dmgp.DamageMultiplier = 0f;
    }

    void OnCollisionEnter(Collision c)
    {
        foreach (ContactPoint contact in c)
        {
            var otherPlayerControl = contact.otherCollider.GetComponent<PlayerType1Controller>();
            if (otherPlayerControl)
            {
                AUDIO.PlayGolfBallHit();
            }
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (Tripped == false)
        {
            Tripped = true;


            AUDIO.PlayGolfBallSunk();
            if(OnSunk != null)
            {
                OnSunk();
            }

            // Destroy takes effect after this frame, so this ball is still counted; a length of 1
            // or less means it was the last one. Balls sunk earlier have lost this component and
            // are no longer found.
            var balls = FindObjectsOfType<Golfball>();

            if (balls.Length <= 1)
            {
                CallAfterDelay.Create(2f, delegate { level_golf_game_director.SunkAllBalls(); });
            }

            GameObject.Destroy(this);
        }
    }
}
