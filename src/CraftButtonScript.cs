/*
 * Runs a craft when a FingerSelect collider touches the button clone that PlayerCraftingScript
 * built. It spawns the finished item and calls InventoryManager.GetRessource with quantity 1 for
 * both recorded resource names. It then marks the schema crafted and asks CraftManagerScript to
 * refresh which schemas are shown.
 */
using UnityEngine;

public class CraftButtonScript : MonoBehaviour
{
    InventoryManager inventory;
    Craftables craftableScript;
    GameObject craftable;
    CraftManagerScript craftManager;
    PlayerCraftingScript playerCrafting;
    // Start is called before the first frame update
    void Start()
    {
        inventory = FindObjectOfType<InventoryManager>();
        craftableScript = FindObjectOfType<Craftables>();
        craftManager = FindObjectOfType<CraftManagerScript>();
        playerCrafting = FindObjectOfType<PlayerCraftingScript>();
        
    }

    void OnTriggerEnter(Collider other)
    {
        // craftable is the original schema, not this clone, so that schema's alreadyCrafted flag
        // blocks a second craft from the same schema.
        if (other.tag == "FingerSelect" && craftable != null && !craftable.gameObject.GetComponent<SchemaCraftButtons>().alreadyCrafted)
        {
            Debug.Log(playerCrafting.GetIndexCraft());
            // The item and its position come from PlayerCraftingScript's current selection, not
            // from this button.
            Instantiate(craftableScript.finalCraftableList[playerCrafting.GetIndexCraft()], playerCrafting.GetSpawnCanCraft().transform.position, playerCrafting.GetSpawnCanCraft().transform.rotation);
            inventory.GetRessource(playerCrafting.GetResCraft1(), 1);
            inventory.GetRessource(playerCrafting.GetResCraft2(), 1);
            craftable.gameObject.GetComponent<SchemaCraftButtons>().SetCrafted();
            craftManager.VerifyAllCrafts();
        }
    }

    /// ///
    /// Fonction pour le setter le craftable en cours , utilisé quand on prend un craft
    /// ///
    public void SetCraftableGameObject(GameObject _craftable)
    {
        craftable = _craftable;
    }
}
