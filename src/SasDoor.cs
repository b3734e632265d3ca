using UnityEngine;

public class SasDoor : MonoBehaviour
{
    [SerializeField]
    public int indexDoor;

    private playerSas player;

    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<playerSas>();
    }

    // Update is called once per frame
    void Update()
    {
        if (indexDoor == player.currentTerrain)
        {
            this.gameObject.GetComponent<MeshRenderer>().enabled = false;
            this.gameObject.GetComponent<BoxCollider>().enabled = false;
        }

        if (indexDoor != player.currentTerrain)
        {
            this.gameObject.GetComponent<MeshRenderer>().enabled = true;
            this.gameObject.GetComponent<BoxCollider>().enabled = true;
        }
    }
}
