/*
 * Asset that lists which camera views a mode allows; Reset, which Unity calls when the asset is
 * created or reset, enables all three.
 */
using UnityEngine;

[CreateAssetMenu]
public class Game1Cameramode : ScriptableObject
{
    public string Description;

    [Header("Camera Modes Available:")]
    public bool ThirdPersonAvailable;
    public bool FirstPersonAvailable;
    public bool DownCameraAvailable;

    void Reset()
    {
        Description = "Vanilla Camera";
        ThirdPersonAvailable = true;
        FirstPersonAvailable = true;
        DownCameraAvailable = true;
    }
}
