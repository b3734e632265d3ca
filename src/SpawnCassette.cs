/*
 * Instantiates the cassette prefab for a given number under the child of this object with the same
 * position.
 */
using UnityEngine;

public class SpawnCassette : MonoBehaviour
{
    [SerializeField]
    private GameObject[] cassettes;

    public void SpawnNewCassette(int _indexCassette)
    {
        // The number is 1-based: passing 1 uses cassettes[0] and child 0.
        _indexCassette--;
        if (_indexCassette < cassettes.Length)
        {
            if (cassettes[_indexCassette] != null)
            {
                Instantiate(cassettes[_indexCassette], transform.GetChild(_indexCassette));
            }
        }
    }
}
