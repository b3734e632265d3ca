/*
 * Holds the data for one workbench: schema prefabs, their spawn points by matching index, the live
 * instances CraftManagerScript creates, and the finished items CraftButtonScript spawns by the
 * schema's indexToCraft.
 */
using System.Collections.Generic;
using UnityEngine;

public class Craftables : MonoBehaviour
{
    [SerializeField]
    public List<GameObject> craftableListPrefab = new List<GameObject>();
    public List<GameObject> craftableList = new List<GameObject>();
    [SerializeField]
    public List<GameObject> spawnCraftableList = new List<GameObject>();

    [SerializeField]
    public List<GameObject> finalCraftableList = new List<GameObject>();


    public GameObject GetCraftable(int _index)
    {
        return craftableList[_index];
    }

    public GameObject GetSpawnCraftable(int _index)
    {
        return spawnCraftableList[_index];
    }

    public void CleanCraftList()
    {
        // Deactivates rather than destroys, so CreateAllCrafts can reactivate the same instances
        // later.
        for(int i = 0; i < craftableList.Count; i++)
        {
            craftableList[i].SetActive(false);
        }
    }


    public GameObject GetFinalCraftable(int _index)
    {
        return finalCraftableList[_index];
    }
   

}
