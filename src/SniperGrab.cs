/*
 * Sniper grabbable that enables the second-hand grip object HandOffset2 only while the weapon is
 * held, caching its FinalHandScript before the base update runs; Fire simply defers to the base.
 */
using UnityEngine;

public class SniperGrab : FireWeaponGrabbable 
{
    private bool IsTwoHand;
    public GameObject HandOffset2;
    private FinalHandScript hand2Grab;
    

    public override void ObjectUpdate()
    {
        if (IsInHand)
        {
            HandOffset2.gameObject.SetActive(true);
            hand2Grab = HandOffset2.GetComponent<FinalHandScript>();
        }
        else
        {
            HandOffset2.gameObject.SetActive(false);
            hand2Grab = null;
        }
        
        base.ObjectUpdate();
    }
    public override void Fire()
    {
        base.Fire();
    }
    
}
