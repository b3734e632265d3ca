using UnityEngine;

/// <summary>
/// A door opened by its system locker. While locked it is shown and blocks the way; once unlocked
/// its renderer and collider are turned off, like an open SasDoor.
/// </summary>
public class DoorBehaviourScript : MonoBehaviour
{
    /// <summary>
    /// Set by SystemLockerDoorScript.
    /// </summary>
    public bool Unlock;

    // Update is called once per frame
    void Update()
    {
        this.gameObject.GetComponent<MeshRenderer>().enabled = !Unlock;
        this.gameObject.GetComponent<BoxCollider>().enabled = !Unlock;
    }
}
