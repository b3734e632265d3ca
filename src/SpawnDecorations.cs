/*
 * Places one random vehicle decoration under each child spawn point, chosen among the kinds its
 * MapSpawnsDecorations flags allow. Allowed kinds get codes 1, 2, 4, 8 in a slot array, a nonzero
 * slot is drawn at random, and the code selects the matching Car getter for the prefab. Existing
 * children are not checked or removed, so calling Init again adds another decoration to each spot.
 */
using UnityEngine;

public class SpawnDecorations : MonoBehaviour
{
    private GameObject objectInstance;
    [SerializeField]
    private int nbIndex;

    /// <summary>
    /// Every child must carry MapSpawnsDecorations, and a Car must exist in the scene whenever any
    /// flag is set.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            objectInstance = null;
            // Slots 0 to 3 are written directly, so nbIndex must be at least 4 for the ambulance
            // flag and high enough for each flag in use.
            int[] objectIndex = new int[nbIndex];
            for (int a = 0; a < nbIndex; a++)
            {
                objectIndex[a] = 0;
            }

            GameObject currentSpawner = transform.GetChild(i).gameObject;
            MapSpawnsDecorations mapSpawnsDecorationsScript = currentSpawner.GetComponent<MapSpawnsDecorations>();
            bool isPickUp = mapSpawnsDecorationsScript.GetIsPickUp();
            bool isFord = mapSpawnsDecorationsScript.GetIsFord();
            bool isFordDecapotable = mapSpawnsDecorationsScript.GetIsFordDecapotable();
            bool isAmbulance = mapSpawnsDecorationsScript.GetIsAmbulance();
            if (isPickUp)
            {
                objectIndex[0] = 1;
            }

            if (isFord)
            {
                objectIndex[1] = 2;
            }

            if (isFordDecapotable)
            {
                objectIndex[2] = 4;
            }

            if (isAmbulance)
            {
                objectIndex[3] = 8;
            }

            bool check = false;
            // Setting a to nbIndex ends the scan at the first allowed kind found.
            for (int a = 0; a < nbIndex; a++)
            {
                if (objectIndex[a] != 0)
                {
                    check = true;
                    a = nbIndex;
                }
            }

            if (check)
            {
                // Draws repeat until a nonzero slot is hit, which exists because check is true.
                // Example: slots [0,2,0,8] make index 1 and 3 equally likely, giving the Ford or
                // the ambulance.
                int randomSlot = UnityEngine.Random.Range(0, nbIndex);
                if (objectIndex[randomSlot] == 0)
                {
                    while (objectIndex[randomSlot] == 0)
                    {
                        randomSlot = UnityEngine.Random.Range(0, nbIndex);
                    }
                }

                if (objectIndex[randomSlot] == 1)
                {
                    objectInstance = FindObjectOfType<Car>().GetPick_Up();
                }
                else if (objectIndex[randomSlot] == 2)
                {
                    objectInstance = FindObjectOfType<Car>().GetFord();
                }
                else if (objectIndex[randomSlot] == 4)
                {
                    objectInstance = FindObjectOfType<Car>().GetFordDecapotable();
                }
                else if (objectIndex[randomSlot] == 8)
                {
                    objectInstance = FindObjectOfType<Car>().GetAmbulance();
                }
            }
            // A spawn point with no allowed kind keeps objectInstance null and gets nothing.
            if (objectInstance != null)
            {
                Instantiate(objectInstance, currentSpawner.transform);
            }
        }
    }
}
