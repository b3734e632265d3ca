/*
 * Acts as an inner trigger inside a ZoneMalus: a player entering it without the matching
 * protective item is moved to the respawn point through the transition. Only gas and radio zones
 * react; electric zones never do.
 */
using UnityEngine;

public class ZoneMax : MonoBehaviour
{
    private InventoryManager inventoryManager;
    [SerializeField]
    private GameObject respawn;
    private TransitionFondue transition;

    // Start is called before the first frame update
    void Start()
    {
        transition = FindObjectOfType<TransitionFondue>();
        inventoryManager = FindObjectOfType<InventoryManager>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<PlayerStats>() != null && transition != null)
        {
            // The parent object must carry a ZoneMalus, and an InventoryManager must exist in the
            // scene, since both are used without null checks.
            if (transform.parent.GetComponent<ZoneMalus>().GetGazType())
            {
                if (!inventoryManager.GetItemGaz())
                    transition.SetTransition(respawn.transform.position);
            }
            else if (transform.parent.GetComponent<ZoneMalus>().GetRadioType())
            {
                if (!inventoryManager.GetItemRadio())
                    transition.SetTransition(respawn.transform.position);
            }
        }
    }
}
