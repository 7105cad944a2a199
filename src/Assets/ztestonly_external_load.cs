/*
 * A test of carrying loads under the player. Awake instantiates the scene prefab so that Start can
 * collect its Rigidbodies whose names contain "carryable", ignoring case. FixedUpdate grabs and
 * pulls loads; Update and the DROP button release them through the DropCarryRequested flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class ztestonly_external_load : MonoBehaviour
{
    Rigidbody Carrying;
    List<Rigidbody> Carryables;
    bool DropCarryRequested;

	void Awake ()
    {
        Instantiate(Resources.Load<GameObject>("Scenes/ztestonly_external_load"));
    }

	void Start ()
    {
        Game1.SetupCommonExternalLoadSettings();

        Transform[] all = FindObjectsOfType<Transform>();
        Carryables = new List<Rigidbody>();
        foreach (Transform t in all)
        {
            if (t.name.ToLower().Contains("carryable"))
            {
                Rigidbody R = t.GetComponent<Rigidbody>();
                if (R)
                {
                    Carryables.Add(R);
                }
                else
                {
                    // Name matches without a Rigidbody are logged and left out of the list.
                    Debug.LogError(GetType() + ".Start():Found object called 'carryable' but it had no Rigidbody!");
                }
            }
        }
	}



    void UpdateExternalLoadMechanism()
    {
        if (!Game1.pt1c)
        {
            return;
        }


        // The hook point is a fixed 5 units below the player, in world space.
        Vector3 HookPosition = Game1.pt1c.transform.position + Vector3.down * 5f;

        if (!Carrying)
        {
            // The first listed body within 3 units of the hook is taken, in list order.
            foreach (Rigidbody Rb in Carryables)
            {
                if(Vector3.Distance(HookPosition,Rb.position) < 3f)
                {
                    // The loop breaks right after removing the body, so the enumerator never
                    // advances over the changed list.
                    Carryables.Remove(Rb);
                    Carrying = Rb;
                    Carrying.useGravity = false;
                    break;
                }
            }
        }


        if (Carrying)
        {
            // In FixedUpdate deltaTime equals the fixed step; at 0.02 s the body closes 20% of its
            // remaining gap to the hook each step.
            Vector3 H = Vector3.Lerp(Carrying.position, HookPosition, 10f * Time.deltaTime);
            Carrying.MovePosition(H);
        }    
    }

    void FixedUpdate()
    {
        UpdateExternalLoadMechanism();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab) || Input.GetKeyDown(KeyCode.D))
        {
            DropCarryRequested = true;
        }

        if (DropCarryRequested)
        {
            DropCarryRequested = false;
            if (Carrying)
            {
                {
                    // The lambda captures its parameter rb, not the Carrying field, so clearing
                    // Carrying below does not change which body is re-added after 1 second. The
                    // delay stops the body from being grabbed again while it still hangs at the
                    // hook.
                    System.Action<Rigidbody> F = (Rigidbody rb) =>
                    {
                        CallAfterDelay.Create(1f, () =>
                        {
                            Carryables.Add(rb);
                        });
                    };
                    F(Carrying);
                }

                Carrying.useGravity = true;
                if (Game1.pt1c)
                {
                    // The released body inherits the player's current velocity.
                    Carrying.velocity = Game1.pt1c.GetComponent<Rigidbody>().velocity;
                }
                Carrying = null;
            }         
        }
    }

    void OnGUI()
    {
        var R = MR.SR(0.4f, 0.9f, 0.2f, 0.1f);

        if (Carrying)
        {
            if (GUI.Button(R, "DROP", OurStyles.BUTTONBASE(24)))
            {
                // The button only raises the flag; the drop happens in the next Update.
                DropCarryRequested = true;
            }
        }

    }

}
