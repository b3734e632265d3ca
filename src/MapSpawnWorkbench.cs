/*
 * Exposes one inspector flag saying whether this spawn point is the main workbench spot.
 */
using UnityEngine;

public class MapSpawnWorkbench : MonoBehaviour
{
    [SerializeField]
    private bool isMainWorkbench;

    public bool GetIsMainWorkbench()

    {
        return isMainWorkbench;
    }
}
