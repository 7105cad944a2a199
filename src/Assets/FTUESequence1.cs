/*
 * Runs a scripted tutorial for the four flight-control axes as one coroutine started from Start.
 * It uses Game1's Disable flags to choose which axes respond. It shows SlidingMessage prompts and
 * waits until the player holds the matching on-screen controls past a deflection threshold,
 * ticking DSM checkboxes as stages pass. ArrowAxesDisplayed is the state the coroutine shares with
 * OnGUI: the coroutine sets its bits, and every GUI pass reads them to draw blinking hashed
 * rectangles and pulsing arrows around the active controls. A translucent skip button can end the
 * sequence at any point by destroying the component and enabling all axes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FTUESequence1 : MonoBehaviour
{
    public Texture2D t2d_HashedRoundedSquare;
    public Texture2D t2d_HashedRoundedTall;
    /// <summary>
    /// One arrow texture serves all four directions; the draw helpers rotate it 0, 90, 180 or 270
    /// degrees about the arrow's own centre.
    /// </summary>
    Texture2D arrowTexture { get { return LAZY.t2d_control_up_arrow; } }

    /// <summary>
    /// Treated as a bit set: stages add axes with | and OnGUI tests them with &amp;, so NONE hides
    /// every hint.
    /// </summary>
    ControlAxisType ArrowAxesDisplayed;



    

    /// <summary>
    /// Replaces the displayed set with exactly cat and disables every axis that differs from it;
    /// with NONE all four Disable flags become true.
    /// </summary>
    void EnableOnlyAxis(ControlAxisType cat)
    {
        ArrowAxesDisplayed = cat;
        Game1.DisablePitch  = (cat != ControlAxisType.PITCH);
        Game1.DisablePower  = (cat != ControlAxisType.POWER);
        Game1.DisableRoll   = (cat != ControlAxisType.ROLL);
        Game1.DisableYaw    = (cat != ControlAxisType.YAW);
    }

    /// <summary>
    /// Unlike EnableOnlyAxis, this leaves other axes as they are and only turns cat on. A combined
    /// value such as POWER|PITCH is added to the display but matches no case, so it enables no
    /// input.
    /// </summary>
    void AddAxis(ControlAxisType cat)
    {
        ArrowAxesDisplayed |= cat;

        switch (cat)
        {
            case ControlAxisType.PITCH: Game1.DisablePitch = false; break;
            case ControlAxisType.POWER: Game1.DisablePower = false; break;
            case ControlAxisType.ROLL: Game1.DisableRoll = false; break;
            case ControlAxisType.YAW: Game1.DisableYaw = false; break;
        }

    }


    IEnumerator Start()
    {
        ztestonly_world_space_ui.ResetAllCheckboxes();
        // Checkboxes are cleared first so that only the first box shows as ticked when the
        // tutorial begins.
        DSM.Checkbox1.bValue = true;

        Light light = FindObjectOfType<Light>();
        // The light is re-aimed only if the scene contains one; otherwise this step is skipped.
        if (light)
        {
            light.transform.rotation = Quaternion.Euler(40, 50, 0);
        }

        // The rest of the sequence starts from the next frame.
        yield return null;


        const float interval_short = 0.7f;
        const float interval_mid = 3.0f;
        const float interval_long = 5.0f;

        Game1.Cameramode = Resources.Load<Game1Cameramode>("Game1/CameraModes/FTUESequence1");

        // Locks every axis and clears all hints before the intro message.
        EnableOnlyAxis(ControlAxisType.NONE);    
        
        // Power is unlocked while its hint is still hidden, so it already responds during the
        // 3-second intro.
        Game1.DisablePower = false;// do this a bit ahead of time
        SlidingMessage sm = null;

        // The dwell time matches the wait that follows, so the intro message and the pause end
        // together.
        SlidingMessage.Create("Lets practice some BASIC CONTROLS.").SetDwellTime(3);
        yield return new WaitForSeconds(3);

        EnableOnlyAxis(ControlAxisType.POWER);
        
        {
            // The callback runs from GUI input and is independent of the coroutine's position, so
            // it must undo whatever stage is active. Destroying this component stops the coroutine
            // and its OnGUI, while the AddAxis calls still set all four axes enabled in Game1. The
            // two CallAfterDelay messages run on their own after the component is gone.
            var B = AdhocGUIButton.Create(0.5f, 0.01f, 0.24f, 0.14f, "FORGET THIS!\nCUT ME DOWN!", 10,
                () =>
                {
                    SlidingMessage.Reset();
                    var tm = FindObjectOfType<TetheringMechanism>();
                    if (tm)
                    {
                        tm.CutTheTether();
                    }

                    Destroy(this);
                    ArrowAxesDisplayed = ControlAxisType.NONE;
                    AddAxis(ControlAxisType.POWER);
                    AddAxis(ControlAxisType.PITCH);
                    AddAxis(ControlAxisType.ROLL);
                    AddAxis(ControlAxisType.YAW);

                    CallAfterDelay.Create(0.5f, () =>
                    {
                        SlidingMessage.Create("YOU ARE IN FREE FLIGHT!");
                    });
                    CallAfterDelay.Create(10f, () =>
                    {
                        SlidingMessage.Create("Visit the main menu when ready!");
                    });

                    Escape.Unhide();
                }
            );
            // Alpha 0.4 keeps the skip button faint next to the lesson prompts.
            B.color = new Color(1, 1, 1, 0.4f);
        }


        {
            // Deflection is compared as an absolute value, so either direction counts; for example
            // outputRaw.y of -0.35 passes, but 0.25 does not.
            float DeflectionAmountRequired = 0.3f;



            SlidingMessage.ResetSlot();
            sm = SlidingMessage.Create("Move your finger up/down\nhere to PITCH back and forth.");
            // A 10000-second dwell keeps the prompt up until the stage's condition is met, when
            // SetDwellTime(0) dismisses it.
            sm.SetDwellTime(10000);



            ArrowAxesDisplayed = ControlAxisType.NONE;
            // Only the pitch hint shows now, but power input stays enabled from the earlier stage.
            AddAxis(ControlAxisType.PITCH);


            
            // show the PITCH axis for a small period
            yield return new WaitForSeconds(6);


            // wait till we get an input on the PITCH axis
            yield return new WaitUntil( ()=>
            {
                // The finger must be down on the pitch control; a leftover output value with no
                // touch does not count.
                return Game1.pt1c.VABPITCH.fingerDown && Mathf.Abs(Game1.pt1c.VABPITCH.outputRaw.y) > (DeflectionAmountRequired);
            });

            sm.SetDwellTime(0);

            yield return new WaitForSeconds(interval_short);
            SlidingMessage.Create("This controls your PITCH angle.");
            yield return new WaitForSeconds(interval_short);

            sm = SlidingMessage.Create("Try combining POWER and PITCH controls!");
            sm.SetDwellTime(10000);

            // This changes only the hints; power input is already enabled.
            ArrowAxesDisplayed |= ControlAxisType.POWER;

            yield return new WaitForSeconds(5);

            // Both controls must be held past the threshold in the same frame; meeting them one
            // after the other does not pass.
            yield return new WaitUntil(() =>
            {
                return 
                    Game1.pt1c.VABPITCH.fingerDown && Mathf.Abs(Game1.pt1c.VABPITCH.outputRaw.y) > (DeflectionAmountRequired) &&
                    Game1.pt1c.VABPOWER.fingerDown && Mathf.Abs(Game1.pt1c.VABPOWER.outputRaw.y) > (DeflectionAmountRequired);
            });
            sm.SetDwellTime(0);


            DSM.Checkbox2.bValue = true;
            SlidingMessage.Create("Very good! Now you're moving!");
            yield return new WaitForSeconds(3);





            ArrowAxesDisplayed = ControlAxisType.NONE;
            // Roll is judged on the x component, unlike pitch and power, which use y.
            AddAxis(ControlAxisType.ROLL);

            sm = SlidingMessage.Create("Move your finger left or right\nhere to ROLL left and right.");
            sm.SetDwellTime(10000);

            // show the ROLL axis for a small period
            yield return new WaitForSeconds(6);

            // The roll-only prompt closes after its 6 seconds without waiting for any roll input.
            sm.SetDwellTime(0);


            // Display only: all three of these axes are already enabled.
            ArrowAxesDisplayed |= ControlAxisType.POWER | ControlAxisType.PITCH;            
            sm = SlidingMessage.Create("Combine POWER, PITCH and ROLL to move\naround your entire practice space");

            sm.SetDwellTime(10000);

            yield return new WaitForSeconds(6);


            // All three controls must be held past 0.3 at once.
            yield return new WaitUntil(() =>
            {
                return
                    Game1.pt1c.VABPITCH.fingerDown && Mathf.Abs(Game1.pt1c.VABPITCH.outputRaw.y) > (DeflectionAmountRequired) &&
                    Game1.pt1c.VABPOWER.fingerDown && Mathf.Abs(Game1.pt1c.VABPOWER.outputRaw.y) > (DeflectionAmountRequired) &&
                    Game1.pt1c.VABROLL.fingerDown && Mathf.Abs(Game1.pt1c.VABROLL.outputRaw.x) > (DeflectionAmountRequired);
            });
            DSM.Checkbox3.bValue = true;
            sm.SetDwellTime(0);
            yield return new WaitForSeconds(6);



            ArrowAxesDisplayed = ControlAxisType.NONE;
            AddAxis(ControlAxisType.YAW);
            // Yaw is enabled by the AddAxis call above; every earlier axis also stays enabled.
            sm = SlidingMessage.Create("Move your finger left or right\nhere to YAW left and right.");



            sm.SetDwellTime(10000);
            // show the YAW axis for a small period
            yield return new WaitForSeconds(6);



        

            yield return new WaitUntil(() =>
            {
                // The yaw-alone check needs 0.5, stricter than the 0.3 used when yaw is combined
                // with the others below.
                return Game1.pt1c.VABYAW.fingerDown && Mathf.Abs(Game1.pt1c.VABYAW.outputRaw.x) > 0.5f;
            });

            sm.SetDwellTime(0);





            // Hints are cleared for the final stage while all four axes stay enabled.
            ArrowAxesDisplayed = ControlAxisType.NONE;
            sm = SlidingMessage.Create("Combine POWER, PITCH, ROLL and YAW\nto fully control your jetpack in 3D.");


            sm.SetDwellTime(10000);
            yield return new WaitForSeconds(6);




            yield return new WaitUntil(() =>
            {
                return

                    Game1.pt1c.VABPITCH.fingerDown && Mathf.Abs(Game1.pt1c.VABPITCH.outputRaw.y) > (DeflectionAmountRequired) &&
                    Game1.pt1c.VABPOWER.fingerDown && Mathf.Abs(Game1.pt1c.VABPOWER.outputRaw.y) > (DeflectionAmountRequired) &&
                    Game1.pt1c.VABROLL.fingerDown && Mathf.Abs(Game1.pt1c.VABROLL.outputRaw.x) > (DeflectionAmountRequired) &&
                    Game1.pt1c.VABYAW.fingerDown && Mathf.Abs(Game1.pt1c.VABYAW.outputRaw.x) > (DeflectionAmountRequired);
            });

            sm.SetDwellTime(0);
            DSM.Checkbox4.bValue = true;
            // The completion box is set through its string Value rather than bValue.
            DSM.CheckboxComplete.Value = "COMPLETE!";

            ArrowAxesDisplayed = ControlAxisType.NONE;

            SlidingMessage.ResetSlot();

            yield return new WaitForSeconds(interval_short);
            SlidingMessage.Create("Nice work JETPACK PILOT!!").SetDwellTime(5);
            yield return new WaitForSeconds(interval_short);
            SlidingMessage.Create("Hit NEXT to go to JETPACK SCHOOL!").SetDwellTime(5);

            // The sequence ends by handing control to the NEXT button; nothing after this disables
            // the axes again.
            ftue.CreateAdhocNextButton();
        }
    }



    /// <summary>
    /// r is a struct passed by value, so moving its centre here does not affect the caller. The
    /// offset is 1.4 times the arrow height: with MINAXIS 1000 the arrow is 100 px, placed 140 px
    /// from the control's centre. GUI y grows downward, so Vector2.down places the unrotated arrow
    /// above the control and the 180-degree copy below it.
    /// </summary>
    void OnGUI_VerticalArrows(Rect r, VAButton vab)
    {
        float offsetamount = r.height * 1.4f;
        
        r.center = vab.r_downable.center + Vector2.down * offsetamount;
        GUI.DrawTexture(r, arrowTexture);

        r.center = vab.r_downable.center + Vector2.up * offsetamount;

        // The matrix is reset before and after the rotation so that no other GUI draw inherits it.
        GUI.matrix = Matrix4x4.identity;
        GUIUtility.RotateAroundPivot(180, r.center);
        GUI.DrawTexture(r, arrowTexture);
  
        GUI.matrix = Matrix4x4.identity;
    }

    /// <summary>
    /// Same spacing as the vertical arrows: the left arrow is rotated 270 degrees and the right
    /// arrow 90 degrees, each about its own centre.
    /// </summary>
    void OnGUI_HorizontalArrows(Rect r, VAButton vab)
    {
        float offsetamount = r.height * 1.4f;

        r.center = vab.r_downable.center + Vector2.left * offsetamount;

        GUI.matrix = Matrix4x4.identity;
        GUIUtility.RotateAroundPivot(270, r.center);
        GUI.DrawTexture(r, arrowTexture);

        GUI.matrix = Matrix4x4.identity;

        r.center = vab.r_downable.center + Vector2.right * offsetamount;

        GUI.matrix = Matrix4x4.identity;
        GUIUtility.RotateAroundPivot(90, r.center);
        GUI.DrawTexture(r, arrowTexture);
        GUI.matrix = Matrix4x4.identity;
    }


    /// <summary>
    /// These are reset at the start of each OnGUI call, so at most one hashed rectangle is drawn
    /// per screen half per pass, even when two active controls sit on the same side.
    /// </summary>
    bool DidLeft;
    bool DidRight;
    void OnGUI_HashedRoundedRect(VAButton vab)
    {
        // With MINAXIS 1000 the tall form gets Axis 300 and Margin 180; when MR.LS is set the
        // square form uses 550 and 300.
        float Axis = MR.MINAXIS * 0.30f;
        float Margin = MR.MINAXIS * 0.18f;
        Texture2D t2d = t2d_HashedRoundedTall;

        if (MR.LS)
        {
            t2d = t2d_HashedRoundedSquare;
            Axis = MR.MINAXIS * 0.55f;
            Margin = MR.MINAXIS * 0.3f;
        }


        Rect R = new Rect(Margin, Screen.height - (Margin * 2), Axis, Axis);
        
        // The control's centre decides the side: right of mid-screen anchors the rectangle at
        // Screen.width - Margin, otherwise at Margin.
        if (vab.r_downable.center.x > Screen.width / 2)
        {
            if (DidRight)
                return;
            DidRight = true;

            R.center = new Vector2(Screen.width - Margin, R.center.y);            
        }
        else
        {
            if (DidLeft)
                return;
            DidLeft = true;

            R.center = new Vector2(Margin, R.center.y);
        }

        // The tall form grows upward with its bottom fixed: with Axis 300 and Margin 180, y moves
        // from H-360 to H-660 and the height becomes 600, so the bottom stays at H-60.
        if (!MR.LS)
        {
            R.y -= R.height;
            R.height *= 2;
        }

        GUI.DrawTexture(R, t2d);
    }

    void OnGUI() 
    {
        float fsize = 0.1f;
        // Arrows are squares of one tenth of MR.MINAXIS; their position is set by the helper
        // methods.
        Rect r = new Rect(0, 0, MR.MINAXIS * fsize, MR.MINAXIS * fsize);

        DidLeft = DidRight = false;
        // The hashed rectangles blink: they are drawn during the first half of every second and
        // hidden during the second half.
        if (Time.time % 1.0f < 0.5f)
        {//     HASHED ROUNDED RECTS FOR ALL ACTIVE AXES
            GUI.color = new Color(1, 1, 1, 0.3f);
            if ((ArrowAxesDisplayed & ControlAxisType.POWER) != 0)
            {                
                OnGUI_HashedRoundedRect(Game1.pt1c.VABPOWER);
            }
            if ((ArrowAxesDisplayed & ControlAxisType.PITCH) != 0)
            {
                OnGUI_HashedRoundedRect(Game1.pt1c.VABPITCH);
            }
            if ((ArrowAxesDisplayed & ControlAxisType.ROLL) != 0)
            {
                OnGUI_HashedRoundedRect(Game1.pt1c.VABROLL);
            }
            if ((ArrowAxesDisplayed & ControlAxisType.YAW) != 0)
            {
                OnGUI_HashedRoundedRect(Game1.pt1c.VABYAW);
            }
        }

        GUI.color = Color.white;


        //     ARROWS FOR ALL ACTIVE AXES
        
        const float arrowpulse = 1;
        // Scaling by 2π makes the sine complete one cycle per second, times arrowpulse, so arrow
        // alpha swings between 0.3 and 0.7.
        float Seconds = Time.time * Mathf.PI * 2;
        GUI.color = new Color(1.0f, 1.0f, 0.0f, 0.5f + 0.2f * Mathf.Sin(Seconds*arrowpulse));


        if ((ArrowAxesDisplayed & ControlAxisType.POWER) != 0)
        {
            OnGUI_VerticalArrows(r,Game1.pt1c.VABPOWER);
        }
        if ((ArrowAxesDisplayed & ControlAxisType.PITCH) != 0)
        {
            OnGUI_VerticalArrows(r,Game1.pt1c.VABPITCH);
        }
        if ((ArrowAxesDisplayed & ControlAxisType.ROLL) != 0)
        {
            OnGUI_HorizontalArrows(r,Game1.pt1c.VABROLL);
        }
        if ((ArrowAxesDisplayed & ControlAxisType.YAW) != 0)
        {
            OnGUI_HorizontalArrows(r,Game1.pt1c.VABYAW);
        }
    }
}
