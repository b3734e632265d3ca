using UnityEngine;

/// <summary>
/// Holds no data or behaviour.
/// </summary>
public class StatsWeapon : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
}
