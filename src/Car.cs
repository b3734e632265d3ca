/*
 * Holds four lists of vehicle prefabs filled in the Inspector, one per vehicle kind, and each
 * getter returns a random entry from its list. Random.Range with int bounds excludes the upper
 * bound, so every index drawn is valid. An empty list makes the lookup throw.
 */
using System.Collections.Generic;
using UnityEngine;

public class Car : MonoBehaviour
{
    [SerializeField]
    List<GameObject> pick_Up = new List<GameObject>();
    [SerializeField]
    List<GameObject> ford = new List<GameObject>();
    [SerializeField]
    List<GameObject> fordDecapotable = new List<GameObject>();
    [SerializeField]
    List<GameObject> ambulance = new List<GameObject>();
    public GameObject GetPick_Up()
    {
        return pick_Up[Random.Range(0,pick_Up.Count)];
    }

    public GameObject GetFord()
    {
        return ford[Random.Range(0, ford.Count)];
    }

    public GameObject GetFordDecapotable()
    {
        return fordDecapotable[Random.Range(0, fordDecapotable.Count)];
    }
    public GameObject GetAmbulance()
    {
        return ambulance[Random.Range(0, ambulance.Count)];
    }
}
