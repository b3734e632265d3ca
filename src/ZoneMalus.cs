/*
 * Damages a player standing inside this trigger at a fixed interval unless the inventory holds the
 * item that protects against this zone's type. The type also answers queries from ZoneMax, a child
 * trigger that sends unprotected players back to a respawn point.
 */
using UnityEngine;

public class ZoneMalus : MonoBehaviour
{
    private InventoryManager inventoryManager;

    [SerializeField]
    private float timerForTakeDamage = 1.0f;
    /// <summary>
    /// Time accumulated while a qualifying object stays inside; one field serves every object in
    /// the zone.
    /// </summary>
    private float timerTakeDamage = 0.0f;


    public enum ZoneType { Elec, Gaz, Radio }

    [SerializeField]
    private ZoneType type = ZoneType.Elec;

    // Start is called before the first frame update
    void Start()
    {
        inventoryManager = FindObjectOfType<InventoryManager>();
    }

    public void OnTriggerStay(Collider other)
    {
        // The object must have PlayerStats and IDamage components, and an InventoryManager must
        // exist in the scene.
        if (other.GetComponent<PlayerStats>() != null && inventoryManager != null && other.gameObject.GetComponent<IDamage>() != null)
        {
            // Example: with the 1.0 interval at 60 frames per second, damage lands about every 60
            // stay callbacks.
            timerTakeDamage += Time.deltaTime;
            if (timerTakeDamage >= timerForTakeDamage)
            {
                //elec
                if (type == ZoneType.Elec)
                    if (!inventoryManager.GetItemElec())
                        other.gameObject.GetComponent<IDamage>().Damage(25.0f, false);

                //gaz
                if (type == ZoneType.Gaz)
                    if (!inventoryManager.GetItemGaz())
                        other.gameObject.GetComponent<IDamage>().Damage(10.0f, true);

                //radio
                if (type == ZoneType.Radio)
                    if (!inventoryManager.GetItemRadio())
                        other.gameObject.GetComponent<IDamage>().Damage(10.0f, true);
                // Reset after each tick, even when the protecting item blocked the damage.
                timerTakeDamage = 0.0f;
            }
        }
    }

    /// <summary>
    /// Read by ZoneMax to decide whether entering its trigger needs the gas item.
    /// </summary>
    public bool GetGazType()
    {
        if (type == ZoneType.Gaz)
            return true;

        return false;
    }

    public bool GetRadioType()
    {
        if (type == ZoneType.Radio)
            return true;

        return false;
    }
}
