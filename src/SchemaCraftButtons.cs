/*
 * Represents a craft schema. Touching it with a FingerSelect collider sends this object, its
 * indexToCraft and its two resource names to PlayerCraftingScript, which builds the craft button
 * from it.
 */
using UnityEngine;

public class SchemaCraftButtons : MonoBehaviour
{
    PlayerCraftingScript playerCraftingScript;

    /// <summary>
    /// Set by SetCrafted after crafting; CraftManagerScript keeps crafted schemas visible and the
    /// button refuses them.
    /// </summary>
    public bool alreadyCrafted;

    [SerializeField]
    int indexToCraft = 0;
    [SerializeField]
    string ressource1;
    [SerializeField]
    string ressource2;

    public void SetCrafted()
    {
        alreadyCrafted = true;
    }
    // Start is called before the first frame update
    void Start()
    {
        playerCraftingScript = FindObjectOfType<PlayerCraftingScript>(); 
    }

    void OnTriggerEnter(Collider other)
    {
        
        if (other.tag == "FingerSelect" && playerCraftingScript != null)
        {
            playerCraftingScript.SetCraftableGameObject(gameObject);
            playerCraftingScript.SetIndexCraft(indexToCraft);
            playerCraftingScript.SetRessourceCraft1(ressource1);
            playerCraftingScript.SetRessourceCraft2(ressource2);
        }
    }
}
