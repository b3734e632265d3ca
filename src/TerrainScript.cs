/*
 * Switches terrain objects on or off by their position in an inspector list; playerSas calls both
 * methods when crossing an Accessor. Indices outside the list throw.
 */
using System.Collections.Generic;
using UnityEngine;

public class TerrainScript : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> terrainList = new List<GameObject>();

    public void EnableTerrain(int _id)
    {
        terrainList[_id].SetActive(true);
    }

    public void DisableTerrain(int _id)
    {
        terrainList[_id].SetActive(false);
    }
}
