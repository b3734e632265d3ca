/*
 * Returns a resource prefab: index 0 gives the first entry, and any other index, negatives
 * included, gives a random entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class Resource : MonoBehaviour
{
    [SerializeField]
    List<GameObject> resourceList = new List<GameObject>(); 

    public GameObject GetResource(int _index)
    {
        if(_index < 1 && _index>= 0)
        {
            return resourceList[_index];
        }
        return resourceList[Random.Range(0,resourceList.Count)];
    }

}
