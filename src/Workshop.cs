using UnityEngine;

/// <summary>
/// Bench trigger. A finger entering asks CraftManagerScript to refresh this bench's recipes;
/// leaving hides them and removes the pending craft button.
/// </summary>
public class Workshop : MonoBehaviour
{
    public bool isUsed;
    PlayerCraftingScript playerScript;

    [SerializeField]
    GameObject currentCanCraft;
    CraftManagerScript craftManager;

    Craftables craftable;
   
    // Start is called before the first frame update
    void Start()
    {
        isUsed = false;
        playerScript = (FindObjectOfType<PlayerCraftingScript>()); 
        craftManager = (FindObjectOfType<CraftManagerScript>());
        craftable = GetComponentInChildren<Craftables>();
        
    }

    //quand le joeur utilise l'etabli
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "FingerSelect")
        {
            // CraftManagerScript resets isUsed after one refresh.
            isUsed = true;
            UseThisWorkshop();

            // Both this and the flag are set before CraftManagerScript's next Update reads them.
            craftManager.SetDataCraft(this,craftable);
            
        }
    }

    //quand le joueur eloigne le doigt de l'etabli
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "FingerSelect")
        {
            isUsed = false;
            craftable.CleanCraftList();
            // Removes the button made for the last pick. Destroy is deferred, so looping by child
            // index still reaches every child.
            for(int i = 0; i < currentCanCraft.transform.childCount; i++)
            {
                Destroy(currentCanCraft.transform.GetChild(i).gameObject);
            }
        }
    }


    void UseThisWorkshop()
    {
        //on set le spawn du bouton que le joueur pra prendre
        playerScript.SetSpawnCanCraft(currentCanCraft);
    }

    public bool GetIsUsedWorkshop()
    {
        return isUsed;
    }
    public void SetIsUsedWorkshop(bool _value)
    {
        isUsed = _value;
    }
}
