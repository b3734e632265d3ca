using UnityEngine;

public class SpawnWorkbench : MonoBehaviour
{
    private GameObject objectInstance;
    [SerializeField]
    private int nbIndex;

    /// <summary>
    /// Each spot marked as the main workbench in its MapSpawnWorkbench gets one. The prefab is drawn anew
    /// per spot, and repeats are allowed. Every child needs a MapSpawnWorkbench, and the scene
    /// needs a Workbench.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            int[] objectIndex = new int[nbIndex];
            for (int a = 0; a < nbIndex; a++)
            {
                objectIndex[a] = 0;
            }

            GameObject currentSpawner = transform.GetChild(i).gameObject;
            MapSpawnWorkbench mapSpawnsWorkbench = currentSpawner.GetComponent<MapSpawnWorkbench>();
            bool isWorkbench = mapSpawnsWorkbench.GetIsMainWorkbench();
            Debug.Log(isWorkbench);

            objectInstance = FindObjectOfType<Workbench>().GetMainWorkBench();
            if (isWorkbench)
            {
                if (objectInstance != null)
                {
                    Instantiate(objectInstance, currentSpawner.transform);
                }
            }
        }
    }
}
