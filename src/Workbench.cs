/*
 * Returns a random workbench prefab on each call without removing it, so repeats are possible; an
 * empty list makes the lookup throw.
 */
using System.Collections.Generic;
using UnityEngine;

public class Workbench : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> workBenchList = new List<GameObject>();

    public GameObject GetMainWorkBench()
    {
        return workBenchList[Random.Range(0, workBenchList.Count)];
    }
}
