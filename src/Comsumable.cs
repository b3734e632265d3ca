/*
 * Returns a random prefab from the comsumableList filled in the Inspector; an empty list throws on
 * indexing.
 */
using System.Collections.Generic;
using UnityEngine;

public class Comsumable : MonoBehaviour
{
    [SerializeField]
    List<GameObject> comsumableList = new List<GameObject>();

    public GameObject GetComsumable()
    {
        return comsumableList[Random.Range(0, comsumableList.Count)];
    }
}
