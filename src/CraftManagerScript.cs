/*
 * Drives which craft schemas a workbench shows. Workshop hands it the workbench and its Craftables
 * through SetDataCraft. Update then waits for the workbench's isUsed flag, builds or reactivates
 * the schemas, enables all of them, and hides those the inventory cannot pay for. It then clears
 * the flag, so this runs once per touch. CraftButtonScript calls VerifyAllCrafts again after each
 * craft.
 */
using System.Collections.Generic;
using UnityEngine;

public class CraftManagerScript : MonoBehaviour
{
    InventoryManager inventory;
    Craftables craftable;
    Workshop workshop;
    /// <summary>
    /// Snapshot of inventory counts taken by VerifyAllCrafts; VerifyCraftPossible reads it, so it
    /// must be filled first.
    /// </summary>
    Dictionary<string, int> getRessourcesList;
    // Start is called before the first frame update
    void Start()
    {
        inventory = FindObjectOfType<InventoryManager>(); 
        
    }

    // Update is called once per frame
    void Update()
    {
        if(workshop != null)
        {
            if (workshop.GetIsUsedWorkshop() == true)
            {
                 CreateAllCrafts();
                 PutMeshRendererFalse();
                 VerifyAllCrafts();
                 workshop.SetIsUsedWorkshop(false);
            }
        }
    }
    void CreateAllCrafts()
    {
        // The first use instantiates each prefab under the spawn point with the same index. Later
        // uses reactivate the instances that CleanCraftList deactivated, which assumes
        // craftableList holds as many entries as the prefab list.
        if (craftable.craftableList.Count == 0)
        {
            for (int i = 0; i < craftable.craftableListPrefab.Count; i++)
            {
                craftable.craftableList.Add(Instantiate(craftable.craftableListPrefab[i], craftable.GetSpawnCraftable(i).transform));
            }
        }
        else
        {
            for (int i = 0; i < craftable.craftableListPrefab.Count; i++)
            {
                craftable.craftableList[i].SetActive(true);
            }
        }
       
    }
    public void PutMeshRendererFalse()
    {
        for (int i = 0; i < craftable.craftableList.Count; i++)
        {
            craftable.GetCraftable(i).GetComponent<SchemaCraftButtons>().enabled = true;
            craftable.GetCraftable(i).GetComponent<MeshRenderer>().enabled = true;
        }
    }

    //verify un spe craft
    public void VerifySpecificCraft(string _ressource, string _ressource2, int _indexCraft)
    {
        // A schema stays visible when both resources are in stock or it was already crafted. For
        // example, Metal 0 and Clothes 3 on an uncrafted schema hides it.
        if (VerifyCraftPossible(_ressource, _ressource2) || craftable.GetCraftable(_indexCraft).GetComponent<SchemaCraftButtons>().alreadyCrafted || (VerifyCraftPossible(_ressource, _ressource2) && craftable.GetCraftable(_indexCraft).GetComponent<SchemaCraftButtons>().alreadyCrafted))
        {
            craftable.GetCraftable(_indexCraft).GetComponent<MeshRenderer>().enabled = true;
            craftable.GetCraftable(_indexCraft).GetComponent<SchemaCraftButtons>().enabled = true;
            
        }
        else if (!VerifyCraftPossible(_ressource, _ressource2) && !craftable.GetCraftable(_indexCraft).GetComponent<SchemaCraftButtons>().alreadyCrafted)
        {
            craftable.GetCraftable(_indexCraft).GetComponent<MeshRenderer>().enabled = false;
            craftable.GetCraftable(_indexCraft).GetComponent<SchemaCraftButtons>().enabled = false;
        }
    }

    //verifier tous les crafts avec les craftables specifiques avec les clothes/
    public void VerifyAllCrafts()
    {
        // Indexes 0 to 4 and their resource pairs are fixed here, so craftableList needs at least
        // five entries.
        getRessourcesList = inventory.StockRessources();
        VerifySpecificCraft("Disinfectant", "Clothes", 0);
        VerifySpecificCraft("Glass", "Nails", 1);
        VerifySpecificCraft("Metal", "Clothes", 2);
        VerifySpecificCraft("Metal", "Clothes", 3);
        VerifySpecificCraft("Metal", "Clothes", 4);
    }

    bool VerifyCraftPossible(string ressource1, string ressource2)
    {
        // Both names must be dictionary keys, otherwise the indexer throws KeyNotFoundException.
        if (getRessourcesList[ressource1] > 0 && getRessourcesList[ressource2] > 0)
        {
            return true;
        }
        return false;
    }

    public void SetDataCraft(Workshop _workshop, Craftables _craftable)
    {
        workshop = _workshop;
        craftable = _craftable;
    }

}
