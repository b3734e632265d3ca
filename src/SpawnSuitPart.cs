/*
 * Spawns protective suit parts at random free slots under a target object. SpawnPart takes an
 * event index (0 electric, 1 gas, 2 radiation, per the case labels) that selects both the prefab
 * from suitPartList and the branch that runs. Each part is parented to a slot that has no children
 * yet, which marks that slot as taken for later calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpawnSuitPart : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> suitPartList = new List<GameObject>();

    public void Init()
    {

    }

    /// <summary>
    /// Nothing happens when the target is null or the index is not below the list length; a
    /// negative index passes that check and reaches the default branch.
    /// </summary>
    public void SpawnPart(int _indexEvent, GameObject _spawnTarget)
    {
        if (_spawnTarget != null && _indexEvent < suitPartList.Count)
        {
            int indexInstance = 0;
            switch (_indexEvent)
            {
                case 0: //Elec
                    // Picks random children of the target until one with no children comes up. The
                    // target needs at least one such empty slot, or this loop never ends.
                    indexInstance = UnityEngine.Random.Range(0, _spawnTarget.transform.childCount);

                        while (_spawnTarget.transform.GetChild(indexInstance).childCount != 0)
                        {
                            indexInstance = UnityEngine.Random.Range(0, _spawnTarget.transform.childCount);
                        }

                    // The part becomes a child of the chosen slot, so a later call for another
                    // event skips this slot.
                    Instantiate(suitPartList[_indexEvent], _spawnTarget.transform.GetChild(indexInstance).transform);
                    break;

                case 1: //Gaz
                    indexInstance = UnityEngine.Random.Range(0, _spawnTarget.transform.childCount);

                        while (_spawnTarget.transform.GetChild(indexInstance).childCount != 0)
                        {
                            indexInstance = UnityEngine.Random.Range(0, _spawnTarget.transform.childCount);
                        }

                        Instantiate(suitPartList[_indexEvent], _spawnTarget.transform.GetChild(indexInstance).transform);
                    break;

                case 2: //Radiation
                    indexInstance = UnityEngine.Random.Range(0, _spawnTarget.transform.childCount);

                        while (_spawnTarget.transform.GetChild(indexInstance).childCount != 0)
                        {
                            indexInstance = UnityEngine.Random.Range(0, _spawnTarget.transform.childCount);
                        }

                    Instantiate(suitPartList[_indexEvent], _spawnTarget.transform.GetChild(indexInstance).transform);
                    break;

                // Reached for negative indices, or for indices of 3 and above when the list holds
                // more than three parts.
                default:
                    Debug.Log("pas le bon index event");
                    break;
            }
        }
    }
}
