// Stand-in for the Oculus SDK: OVRPlayerController, only the movement tuning the game reads and sets.
using UnityEngine;

public class OVRPlayerController : MonoBehaviour
{
    /// <summary>How fast the rig accelerates; 0 stops thumbstick movement.</summary>
    public float Acceleration = 0.1f;

    /// <summary>How fast the rig turns; 0 stops thumbstick rotation.</summary>
    public float RotationAmount = 1.5f;
}
