/*
 * Moves the player between terrains through Sas and Accessor triggers. Entering a Sas records its
 * pairing and index, and while inside it a rotation offset to the Sas turned by 180 degrees is
 * updated. Entering an Accessor disables the terrain it unloads, enables the target terrain, and,
 * for a paired Sas, teleports the player to the Accessor's temp2 marker with that offset applied.
 */
using UnityEngine;

public class playerSas : MonoBehaviour
{
    [SerializeField]
    public int previousTerrainId;
    [SerializeField]
    public int nextTerrainId;
    [SerializeField]
    public int currentTerrain;
    private TerrainScript terrains;
    public int currentSasIndex;
    public bool currentSasIsPaired;

    // Start is called before the first frame update
    void Start()
    {
        previousTerrainId = 0;
        // -1 marks that no Accessor has been crossed yet.
        nextTerrainId = -1;
        currentTerrain = 0;
        currentSasIsPaired = false;
        terrains = FindObjectOfType<TerrainScript>();
        currentSasIndex = 0;
        // Yaw of 180 degrees used to turn the player around relative to the Sas facing.
        inversedAngle.y = 180.0f;
    }

    // Update is called once per frame
    void Update()
    {
    }

    private Vector3 offsetTPAngle;
    private Vector3 targetTPAngle;

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Sas")
        {
            // Recomputed on each stay callback. Example: Sas yaw 90 and player yaw 30 give an
            // offset yaw of 90 + 180 - 30 = 240.
            offsetTPAngle = other.GetComponent<SasScript>().transform.eulerAngles + inversedAngle - gameObject.transform.eulerAngles;
        }
    }

    private Vector3 inversedAngle = Vector3.zero;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Sas")
        {
            // The last Sas entered decides whether the next Accessor teleports.
            currentSasIndex = other.GetComponent<SasScript>().indexPairSas;
            currentSasIsPaired = other.GetComponent<SasScript>().isPaired;
        }

        if (other.tag == "Accessor")
        {
            previousTerrainId = other.gameObject.GetComponent<Accessor>().UnloadedTerrain;
            nextTerrainId = other.gameObject.GetComponent<Accessor>().targetTerrain;
            currentTerrain = nextTerrainId;
            // The terrain is disabled before the target is enabled; if both indices are the same,
            // that terrain ends up active.
            terrains.DisableTerrain(previousTerrainId);
            terrains.EnableTerrain(nextTerrainId);
            Vector3 temp = Vector3.zero;

            // Teleports only after a paired Sas with a nonzero index was entered and the Accessor
            // has a temp2 marker.
            if (currentSasIsPaired && currentSasIndex != 0)
            {
                if (other.gameObject.GetComponent<Accessor>().temp2 != null)
                {
                    temp = other.gameObject.GetComponent<Accessor>().temp2.transform.position;
                    // Subtracting the offset keeps the player's heading relative to the Sas,
                    // turned around. Example: temp2 yaw 0 and offset 240 give yaw -240, which is
                    // 120 degrees.
                    gameObject.transform.eulerAngles = other.gameObject.GetComponent<Accessor>().temp2.transform.eulerAngles - offsetTPAngle;
                    gameObject.transform.position = temp;
                }
            }
        }
    }

    public int GetCurrentTerrain()
    {
        return currentTerrain;
    }
}
