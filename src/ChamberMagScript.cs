using UnityEngine;

/// <summary>
/// Marks the chamber a magazine goes into; MagazineGrabScript only keeps a reference to it.
/// </summary>
public class ChamberMagScript : MonoBehaviour
{
}
