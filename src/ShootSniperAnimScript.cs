/*
 * Relays animation events to the parent FireWeaponGrabbable, first triggering the fire effect and
 * then ending the shot.
 */
using UnityEngine;

public class ShootSniperAnimScript : MonoBehaviour
{
    public void FireSniper()
    {
        GetComponentInParent<FireWeaponGrabbable>().FireWeaponEffect();
    }
    
    public void EndFireSniper()
    {
        GetComponentInParent<FireWeaponGrabbable>().EndFire();
    }
}
