using UnityEngine;

/// <summary>
/// Trigger data read by playerSas: the terrain to enable, the terrain to disable, and temp2 as the
/// teleport destination.
/// </summary>
public class Accessor : MonoBehaviour
{
    [SerializeField]
    public int targetTerrain;
    [SerializeField]
    public int UnloadedTerrain;
    [SerializeField]
    public GameObject temp2;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
