using UnityEngine;

public class MapSpawnWorkbench : MonoBehaviour
{
    [SerializeField]
    private bool isMainWorkbench;

    public bool GetIsMainWorkbench()

    {
        // Coin toss. Integer Random.Range excludes 2, so this returns true half the time.
        if (Random.Range(0, 2) == 1)
            return true;

        return false;
    }
}
