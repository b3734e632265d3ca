using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a list of colliders set in the inspector; it has no behaviour of its own.
/// </summary>
public class RefColliderManager : MonoBehaviour
{
    [SerializeField] private List<Collider> ListRefCollider;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
