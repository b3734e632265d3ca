/*
 * Stores the player's current craft selection: the touched schema, the button spawn point given by
 * Workshop, and two resource names and an index from SchemaCraftButtons. CraftButtonScript reads
 * these back when the button is pressed.
 */
using UnityEngine;

public class PlayerCraftingScript : MonoBehaviour
{
    GameObject craftable;
    GameObject spawnCanCraftButton;

    string res1 = "";
    string res2 = "";

    int indexCraft;
    //Fonction pour set le craft qu'on a prit
    public void SetCraftableGameObject(GameObject _craftable)
    {
        // Nothing happens until a workbench has set the spawn point; an already-crafted schema is
        // stored but gets no button.
        if (spawnCanCraftButton != null)
        {
            craftable = _craftable;
            if (!craftable.GetComponent<SchemaCraftButtons>().alreadyCrafted)
            {
                // Destroy is deferred to the end of the frame, so childCount stays fixed while
                // this loop runs.
                for (int i = 0; i < spawnCanCraftButton.transform.childCount; i++)
                {
                    Destroy(spawnCanCraftButton.transform.GetChild(i).gameObject);
                }
                GameObject cr = Instantiate(craftable, spawnCanCraftButton.transform);
                cr.AddComponent<CraftButtonScript>().SetCraftableGameObject(craftable);
                // Removing the copied SchemaCraftButtons keeps the button from acting as a schema
                // when touched.
                Destroy(cr.GetComponent<SchemaCraftButtons>());
            }
            
        }

    }

    public void SetSpawnCanCraft(GameObject _spawn)
    {
        spawnCanCraftButton = _spawn;
    }

    public void SetRessourceCraft1(string _ressource1)
    {
        res1 = _ressource1;
    }
    public void SetRessourceCraft2(string _ressource2)
    {
        res2 = _ressource2;
    }

    public void SetIndexCraft(int _indexCraft)
    {
        indexCraft = _indexCraft;
    }
    public GameObject GetSpawnCanCraft()
    {
        return spawnCanCraftButton;
    }
    public string GetResCraft1()
    {
        return res1;
    }
    public string GetResCraft2()
    {
        return res2;
    }

    public int GetIndexCraft()
    {
        return indexCraft;
    }
}
