using UnityEngine;

/// <summary>
/// Rounds held by a firearm or magazine. The scene sets the starting count; the weapon scripts
/// take and add rounds and raise the flags.
/// </summary>
public class Ammo_Manager : MonoBehaviour
{
    /// <summary>
    /// Rounds left.
    /// </summary>
    [SerializeField]
    public int TotalBullet;

    /// <summary>
    /// A spent round sits in the chamber and must be ejected before the next shot.
    /// </summary>
    [SerializeField]
    public bool emptyBullet;

    /// <summary>
    /// Set once the last round has been fired.
    /// </summary>
    [SerializeField]
    public bool LoaderEmpty;
}
