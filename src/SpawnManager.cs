using UnityEngine;

public class SpawnManager : MonoBehaviour 
{
    [SerializeField]
    private GameObject spawnCollectable;

    // Start is called before the first frame update
    void Start()
    {
        // Only the collectable spawner is initialised here. The assigned object must carry
        // SpawnCollectable.
        spawnCollectable.GetComponent<SpawnCollectable>().Init();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
