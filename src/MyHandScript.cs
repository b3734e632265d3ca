using UnityEngine;

/// <summary>
/// Marks a hand object; HouseMadeGrab only looks it up.
/// </summary>
public class MyHandScript : MonoBehaviour
{
}
