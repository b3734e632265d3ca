/*
 * Keeps one ammo pickup under this slot matching what the hands hold, using InputManager's hand
 * IDs and InventoryManager's stock. A change in either hand ID clears MunIsSpwan, and the next
 * Update rebuilds the slot. It spawns a kinematic sniper round for ID 24 with sniper stock, else a
 * 9mm magazine for ID 23 with 9mm stock, else it removes the child.
 */
using UnityEngine;

public class MunSlot : MonoBehaviour
{
    [SerializeField] private GameObject ChargeurGun;
    [SerializeField] private GameObject BalleSniper;
    public bool MunIsSpwan;
    public int IDLeft;
    public int IDRight;
    // Start is called before the first frame update
    void Start()
    {
        IDLeft = 0;
        IDRight = 0;
    }

    // Update is called once per frame
    void Update()
    {

        if (InputManager.Instance.HandLeftID != IDLeft)
        {
            MunIsSpwan = false;
            IDLeft = InputManager.Instance.HandLeftID;
        }
        if (InputManager.Instance.HandRightID != IDRight)
        {
            MunIsSpwan = false;
            IDRight = InputManager.Instance.HandRightID;
        }

        // Sniper rounds are checked first, so hands holding IDs 24 and 23 get only the sniper
        // round.
        if (!MunIsSpwan)
        {
            if (FindObjectOfType<InventoryManager>().StockAmmo()["SniperBullet"] > 0)
            {
                if (InputManager.Instance.HandLeftID == 24 || InputManager.Instance.HandRightID == 24)
                {
                    if (gameObject.transform.childCount != 0)
                    {
                        // Destroy takes effect at the end of the frame, and the new pickup is
                        // added alongside the old child until then.
                        Destroy(gameObject.transform.GetChild(0).gameObject);
                        MunIsSpwan = true;
                    }



                    GameObject tmp = Instantiate(BalleSniper, gameObject.transform);
                    tmp.GetComponent<Rigidbody>().isKinematic = true;
                    MunIsSpwan = true;
                    return;
                }
            }
            if (FindObjectOfType<InventoryManager>().StockAmmo()["9mm"] > 0)
            {
                if (InputManager.Instance.HandLeftID == 23 || InputManager.Instance.HandRightID == 23)
                {
                    if (gameObject.transform.childCount != 0)
                    {
                        Destroy(gameObject.transform.GetChild(0).gameObject);
                        MunIsSpwan = true;
                    }



                    GameObject tmp = Instantiate(ChargeurGun, gameObject.transform);
                    tmp.GetComponent<Rigidbody>().isKinematic = true;
                    MunIsSpwan = true;
                    return;
                }
            }
                    // With no match, any child is removed. An already empty slot leaves MunIsSpwan
                    // false, so these checks repeat every frame.
                    if (gameObject.transform.childCount != 0)
            {
                Destroy(gameObject.transform.GetChild(0).gameObject);
                MunIsSpwan = true;
                }

        }

   
        }
}
