/*
 * Stores a gas mask, item ID 52, when it is let go inside this trigger, and gives it back when it
 * is grabbed again. OnTriggerStay records a held mask and restarts a 0.1 second window. When
 * LateUpdate sees the mask released inside that window, the next LateUpdate parents it to the
 * slot, hides it, freezes it and sets the gas flag in InventoryManager. When the stored mask is
 * held again, it is shown and the flag is cleared.
 */
using UnityEngine;

public class SlotGazMask : MonoBehaviour
{
    float timerLastMask = 0.1f;
    private GameObject gazMask;
    private bool maskDrop = false;
    private bool maskInSlot = false;


    // Start is called before the first frame update
    void Start()
    {
        
    }
    
    private void LateUpdate()
    {
        if (timerLastMask > 0)
        {
            timerLastMask -= Time.deltaTime;
        }

        // The mask reference is only cleared while no mask is stored or waiting to be, because a
        // stored mask has to stay tracked.
        if (timerLastMask <= 0 && maskInSlot == false && maskDrop == false)
        {
            gazMask = null;
        }

        if (maskDrop == true)
        {
            maskDrop = false;
            gazMask.transform.parent = this.transform;
            gazMask.GetComponent<Rigidbody>().isKinematic = true;
            gazMask.transform.position = this.transform.position;
            gazMask.GetComponentInChildren<Renderer>().enabled = false;
            FindObjectOfType<InventoryManager>().SetItemGaz(true);
            maskInSlot = true;
        }

        // gazMask is never cleared while maskInSlot is true, so it is still set here.
        if (maskInSlot == true && gazMask.GetComponent<IGrabbable>().IsInHand == true)
        {
            gazMask.GetComponentInChildren<Renderer>().enabled = true;
            FindObjectOfType<InventoryManager>().SetItemGaz(false);
            maskInSlot = false;
        }


        // The drop is only flagged here and is handled at the start of the next LateUpdate.
        if (gazMask && timerLastMask > 0 && gazMask.GetComponent<IGrabbable>().IsInHand == false)
        {
            maskDrop = true;
        }
    }
    private void OnTriggerStay(Collider other)
    {
            // Each component is looked up on the collider, then on its parents, then on its
            // children, so a collider on a sub-part still finds the mask.
            IdObject id = other.gameObject.GetComponent<IdObject>();
            IGrabbable g = other.gameObject.GetComponent<IGrabbable>();
            if (g == null)
                g = other.gameObject.GetComponentInParent<IGrabbable>();
            if (id == null)
                id = other.gameObject.GetComponentInParent<IdObject>();
            if (g == null)
                g = other.gameObject.GetComponentInChildren<IGrabbable>();
            if (id == null)
                id = other.gameObject.GetComponentInChildren<IdObject>();
        if(id && id.ID == 52 && g != null && g.IsInHand == true)
        {
            gazMask = id.gameObject;
            timerLastMask = 0.1f;
        }
    }
}
