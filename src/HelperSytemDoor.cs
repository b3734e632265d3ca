/*
 * Shows placement guides at a locked door for three parts, with item IDs 42, 43 and 44. A part is
 * installed when the held item comes within 0.5 units of its guide. Each frame it reads from
 * InputManager which hand holds an item. While the door system reports IsInRange, it shows the
 * guide that matches that hand's item ID. On a match it shows the installed part, hides the guide,
 * releases the item from the hand through FinalHandScript and destroys it. The matching Do flag
 * then keeps that part installed for good. Out of range, every guide is hidden.
 */
using UnityEngine;

public class HelperSytemDoor : MonoBehaviour
{
    //Helper to put the item in the slot
    InputManager inputManager;
    /// <summary>
    /// Remembers the last hand seen holding an item. It keeps its value on frames when neither hand
    /// holds anything.
    /// </summary>
    bool CurrentHoldRight = false;
    int IdItemInHand = 0;
    //Item here for show!
    [SerializeField] private GameObject Manivelle;
    [SerializeField] private GameObject Levier;
    [SerializeField] private GameObject Fusible1;

    //Item in door to show !
    [SerializeField] private GameObject ManivelleObject;
    [SerializeField] private GameObject LevierObject;
    [SerializeField] private GameObject Fusible1Object;

    [SerializeField] private SystemLockerDoorScript system = default;

    private bool ShowHelper;
    bool ManivelleDo = false;
    bool LevierDo = false;
    bool Fusible1Do = false;
    GameObject ItemInHandRef;
    GameObject offsetItem;
    float distShow;
    // Start is called before the first frame update
    void Start()
    {
        inputManager = InputManager.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        /////////////
        //INPUT HAND
        if (inputManager.grabL.HoldItem == true)
        {
            ShowHelper = true;
            CurrentHoldRight = false;
        }
        // The right hand is checked after the left, so when both hands hold items the right hand
        // wins.
        if (inputManager.grabR.HoldItem == true)
        {
            ShowHelper = true;
            CurrentHoldRight = true;
        }

        if (system.IsInRange)
        {
            //Setup hand Id
            if (CurrentHoldRight == true)
            {
                // The ID and the object both come from the chosen hand, so the guide and the
                // distance check refer to the same item.
                IdItemInHand = inputManager.HandRightID;
                ItemInHandRef = inputManager.grabR.ItemInHand;
            }
            else
            {
                IdItemInHand = inputManager.HandLeftID;
                ItemInHandRef = inputManager.grabL.ItemInHand;
            }

            //Setup item to show
            if (!ManivelleDo)
            {
                // A guide shows only while the hand's item ID matches. Once its part is installed,
                // the guide is no longer touched here.
                Manivelle.SetActive(IdItemInHand == 42 ? true : false);
            }
            if (!LevierDo)
            {
                Levier.SetActive(IdItemInHand == 43 ? true : false);
            }
            if (!Fusible1Do)
            {
                Fusible1.SetActive(IdItemInHand == 44 ? true : false);
            }


            //CheckerPos Assemblage
            if (Manivelle.activeSelf == true && ManivelleDo == false)
            {
                distShow = Vector3.Distance(Manivelle.transform.position, ItemInHandRef.transform.position);
                if (distShow < 0.5 && Manivelle.activeSelf == true)
                {
                    ManivelleObject.SetActive(true);
                    Manivelle.SetActive(false);
                    GameObject item;
                    item = ItemInHandRef.gameObject;
                    // The item is released from the hand before it is destroyed.
                    ItemInHandRef.GetComponentInParent<FinalHandScript>().UnGrabbObjectOther();
                    Destroy(item);
                    // Setting this flag keeps the guide from being shown again and skips this
                    // check from now on.
                    ManivelleDo = true;
                }
            }

            else if (Levier.activeSelf == true && LevierDo == false)
            {
                distShow = Vector3.Distance(Levier.transform.position, ItemInHandRef.transform.position);
                if (distShow < 0.5 && Levier.activeSelf == true)
                {
                    LevierObject.SetActive(true);
                    Levier.SetActive(false);
                    GameObject item;
                    item = ItemInHandRef.gameObject;
                    ItemInHandRef.GetComponentInParent<FinalHandScript>().UnGrabbObjectOther();
                    Destroy(item);
                    LevierDo = true;
                }
            }

            else if (Fusible1.activeSelf == true && Fusible1Do == false)
            {
                distShow = Vector3.Distance(Fusible1.transform.position, ItemInHandRef.transform.position);
                if (distShow < 0.5 && Fusible1.activeSelf == true)
                {
                    Fusible1Object.SetActive(true);
                    Fusible1.SetActive(false);
                    GameObject item;
                    item = ItemInHandRef.gameObject;
                    ItemInHandRef.GetComponentInParent<FinalHandScript>().UnGrabbObjectOther();
                    Destroy(item);
                    Fusible1Do = true;
                }
            }
        }

        else
        {
            ShowHelper = false;
            // Both branches of each conditional give false, so all three guides are hidden
            // whatever the ID.
            Manivelle.SetActive(IdItemInHand == 42 ? false : false);
            Levier.SetActive(IdItemInHand == 43 ? false : false);
            Fusible1.SetActive(IdItemInHand == 44 ? false : false);
        }
    }
}
