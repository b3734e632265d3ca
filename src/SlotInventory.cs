/*
 * Turns items released inside this trigger into inventory counts. OnTriggerStay remembers the last
 * held item of an accepted class and restarts a 0.1 second window. When LateUpdate sees that item
 * out of hand inside the window, it flags a drop. The next LateUpdate adds the amount for the
 * item's ID to InventoryManager, disables the object and destroys it 30 seconds later.
 */
using UnityEngine;

public class SlotInventory : MonoBehaviour
{
    /// <summary>
    /// This window lets a release count only just after the item was seen held in the trigger.
    /// Example: the item is let go while the timer is at 0.08, so LateUpdate flags a drop.
    /// </summary>
    float timerLastCollectable = 0.1f;
    private GameObject lastCollectable;
    private bool collectableDrop = false;

    InventoryManager inventory;

    // Start is called before the first frame update
    void Start()
    {
        inventory = FindObjectOfType<InventoryManager>();
    }

    private void LateUpdate()
    {
        if (timerLastCollectable > 0)
        {
            timerLastCollectable -= Time.deltaTime;
        }

        // A drop seen last frame keeps its item until it is handled below.
        if (timerLastCollectable <= 0 && !collectableDrop)
        {
            lastCollectable = null;
        }

        if (collectableDrop)
        {
            collectableDrop = false;

            // An ID with no case adds nothing, but the object is still disabled and destroyed
            // below.
            switch (lastCollectable.GetComponent<IdObject>().ID)
            {
                case 11:
                    inventory.AddRessource("Wood", 1);
                    break;
                case 12:
                    inventory.AddRessource("Metal", 1);
                    break;
                case 13:
                    inventory.AddRessource("Nails", 1);
                    break;
                case 14:
                    inventory.AddRessource("Scotch", 1);
                    break;
                case 15:
                    inventory.AddRessource("Disinfectant", 1);
                    break;
                case 16:
                    inventory.AddRessource("Clothes", 1);
                    break;
                case 17:
                    inventory.AddRessource("Glue", 1);
                    break;
                case 18:
                    inventory.AddRessource("Glass", 1);
                    break;
                // One ammo pickup adds 10 rounds for ID 110 and 5 for ID 111.
                case 110:
                    inventory.AddAmmo("9mm", 10);
                    break;
                case 111:
                    inventory.AddAmmo("SniperBullet", 5);
                    break;
                case 31:
                    inventory.AddAccesories("Bandage", 1);
                    break;
                case 39:
                    inventory.AddAccesories("Scope Sniper", 1);
                    break;
                case 310:
                    inventory.AddAccesories("Silencer Sniper", 1);
                    break;
                case 311:
                    inventory.AddAccesories("Bayonet Sniper", 1);
                    break;
                case 315:
                    inventory.AddAccesories("Silencer Gun", 1);
                    break;
                case 42:
                    inventory.AddAccesories("Handle", 1);
                    break;
                case 43:
                    inventory.AddAccesories("Lever", 1);
                    break;
                case 44:
                    inventory.AddAccesories("Electric Fuse", 1);
                    break;
                // The suit is counted and also sets the electric item flag.
                case 51:
                    inventory.AddSpecial("Insulating Suit", 1);
                    inventory.SetItemElec(true);
                    break;
                // The mask is only counted here, with no call to SetItemGaz.
                case 52:
                    inventory.AddSpecial("Gaz Mask", 1);
                    break;
                case 53:
                    inventory.AddSpecial("Pills Anti-RadX", 1);
                    break;
            }
            // Disabling removes the item from the scene at once, and the object itself is
            // destroyed 30 seconds later.
            lastCollectable.SetActive(false);
            Destroy(lastCollectable, 30);
            // Clearing the reference keeps the check below from flagging the same item again.
            lastCollectable = null;
        }

        if (lastCollectable && timerLastCollectable > 0 && !lastCollectable.GetComponent<IGrabbable>().IsInHand)
        {
            collectableDrop = true;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // Each component is looked up on the collider, then its parents, then its children, so a
        // collider on a sub-part still resolves to the item.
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
        if (id)
        {
            // Only these four classes can be stored.
            if (id.Class == IdObject.ClassItem.COLLECTABLE || id.Class == IdObject.ClassItem.CRAFTOBJECT || id.Class == IdObject.ClassItem.INTERACTIBLE || id.Class == IdObject.ClassItem.SPECIAL)
            {
                // IDs 114, 41 and 0 are refused. An item is taken only while it is held, so one
                // that merely lies in the trigger is never recorded.
                if (id.ID != 114 && id.ID != 41 && id.ID != 0 && g != null && g.IsInHand == true)
                {
                    lastCollectable = id.gameObject;
                    timerLastCollectable = 0.1f;
                }
            }
        }
    }
}
