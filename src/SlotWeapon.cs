/*
 * Holster slot that captures a weapon released inside its trigger. OnTriggerStay remembers the
 * last held object that has a grabbable and an IdObject whose ID is neither 0 nor 114, restarting
 * a 0.1 second timer. LateUpdate snaps that object in, parented and kinematic, if it is released
 * within the timer while the slot is empty. The slot is freed once the stored weapon is held
 * again.
 */
using UnityEngine;

public class SlotWeapon : MonoBehaviour
{
    
    GameObject lastWeapon;

    bool slotOccuped;
    GameObject weaponInSlot;
    bool weaponDrop;

    private void Start()
    {
        
    }

    private void LateUpdate()
    {
        if (timerLastWeapon > 0)
        {
            timerLastWeapon -= Time.deltaTime;
        }

        // A drop seen last frame keeps its weapon until the snap below.
        if(timerLastWeapon <= 0 && !weaponDrop)
        {
            lastWeapon = null;
        }
        
        if(weaponDrop)
        {
            weaponDrop = false;

            lastWeapon.transform.parent = transform;
            lastWeapon.GetComponent<Rigidbody>().isKinematic = true;
            lastWeapon.transform.position = transform.position;

 
            weaponInSlot = lastWeapon;
            lastWeapon = null;
            slotOccuped = true;
        }

       

        // timerLastWeapon above zero means the object was held in the trigger within the last 0.1
        // seconds; the snap happens on the next LateUpdate.
        if (lastWeapon && timerLastWeapon > 0 && !slotOccuped  && !lastWeapon.GetComponent<IGrabbable>().IsInHand)
        {
            weaponDrop = true;
        }
        
        if(slotOccuped && weaponInSlot.GetComponent<IGrabbable>().IsInHand)
        {
            slotOccuped = false;
            weaponInSlot = null;

            timerLastWeapon = 0.1f;
        }

    }

    private void OnTriggerStay(Collider other)
    {
        // The lookups try the collider's object, then its parents, then its children, so a
        // weapon's child colliders still find it.
        IdObject idObject = other.gameObject.GetComponent<IdObject>();
        IGrabbable iGrabbable = other.gameObject.GetComponent<IGrabbable>();
        if (iGrabbable == null)
        {
            iGrabbable = other.gameObject.GetComponentInParent<IGrabbable>();
        }

        if (idObject == null)
        {
           idObject = other.gameObject.GetComponentInParent<IdObject>();
        }

        if (iGrabbable == null)
        {
            iGrabbable = other.gameObject.GetComponentInChildren<IGrabbable>();
        }
        if (idObject == null)
        {
            idObject = other.gameObject.GetComponentInChildren<IdObject>();
        }
        if (idObject && idObject.ID != 114 && idObject.ID != 0 && iGrabbable != null)
        { 
            
            if (iGrabbable.IsInHand )
            {
                lastWeapon = idObject.gameObject;
                timerLastWeapon = 0.1f;
            }
        }
            
    }
    float timerLastWeapon = 0.1f;

}
