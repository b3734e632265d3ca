/*
 * Returns a random prefab from the ammoList filled in the Inspector; an empty list throws.
 */
using System.Collections.Generic;
using UnityEngine;

public class Ammo : MonoBehaviour
{
    [SerializeField]
    List<GameObject> ammoList = new List<GameObject>();

    public GameObject GetAmmo()
    {
        return ammoList[Random.Range(0, ammoList.Count)];
    }
}
