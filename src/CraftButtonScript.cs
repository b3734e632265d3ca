using UnityEngine;

/// <summary>
/// Added at runtime to the copy of a picked recipe. Touching it makes the final item at the spawn
/// point.
/// </summary>
public class CraftButtonScript : MonoBehaviour
{
    InventoryManager inventory;
    Craftables craftableScript;
    GameObject craftable;
    CraftManagerScript craftManager;
    PlayerCraftingScript spawnCanCraftButton;
    // Start is called before the first frame update
    void Start()
    {
        inventory = FindObjectOfType<InventoryManager>();
        craftableScript = FindObjectOfType<Craftables>();
        craftManager = FindObjectOfType<CraftManagerScript>();
        spawnCanCraftButton = FindObjectOfType<PlayerCraftingScript>();
        
    }

    void OnTriggerEnter(Collider other)
    {
        // craftable stays null until SetCraftableGameObject is called, so a touch before a recipe
        // is picked does nothing. A recipe already marked crafted can't be made again.
        if (other.tag == "FingerSelect" && craftable != null && !craftable.gameObject.GetComponent<SchemaCraftButtons>().alreadyCrafted)
        {
            Debug.Log(spawnCanCraftButton.GetIndexCraft());
            Instantiate(craftableScript.finalCraftableList[spawnCanCraftButton.GetIndexCraft()], spawnCanCraftButton.GetSpawnCanCraft().transform.position, spawnCanCraftButton.GetSpawnCanCraft().transform.rotation);
            inventory.GetRessource(spawnCanCraftButton.GetResCraft1(), 1);
            inventory.GetRessource(spawnCanCraftButton.GetResCraft2(), 1);
            craftable.gameObject.GetComponent<SchemaCraftButtons>().SetCrafted();
            // Re-checks every recipe against the inventory after this craft.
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
