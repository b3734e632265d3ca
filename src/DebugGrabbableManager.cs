/*
 * Mirrors each hand's grab state into on-screen text every frame and copies it into public fields.
 * The hands come from InputManager.Instance in Start, so that instance and both hands must exist
 * by then. Each text array needs at least four entries, read in order as hold flag, item, name and
 * ID.
 */
using UnityEngine;
using UnityEngine.UI;
public class DebugGrabbableManager : MonoBehaviour
{
    private InputManager inputM;
    [SerializeField] private Canvas canvas;
    [SerializeField] private Text[] LeftText;
    [SerializeField] private Text[] RightText;
    private string BaseBool = "Hold:";
    private string BaseItem = "Item:";
    private string BaseItemName = "Name:";
    private string BaseID = "ID:";

    private string SLeft = "Left_";
    private string SRight = "Right_";

    private FinalHandScript LeftH;
    public bool ItemLeft;
    public GameObject LeftItem;
    public string LeftNameItem;
    public int IDLeft;
    private IGrabbable LeftGrabbable;
    


    private FinalHandScript RightH;

    public bool ItemRight;
    public GameObject RightItem;
    public string RightNameItem;
    public int IDRight;
    private IGrabbable RightGrabbable;
    

    // Start is called before the first frame update
    void Start()
    {
        inputM = InputManager.Instance;

        LeftH = inputM.grabL;
        RightH = inputM.grabR;
    }

    // Update is called once per frame
    void Update()
    {
        //Left
        {
            // This produces text such as "Left_Hold: True", while the false branch adds its word
            // without a space.
            ItemLeft = LeftH.HoldItem;
            if(ItemLeft == true)
            {
                LeftText[0].text = SLeft + BaseBool + " True";
            }
            else
            {
                LeftText[0].text = SLeft + BaseBool + "false";
            }
            LeftItem = LeftH.ItemInHand;
            if(LeftItem != null)
            {
                // Concatenating the GameObject uses its ToString, which gives the name followed by
                // the type, unlike the plain name written to the next text.
                LeftText[1].text = SLeft + BaseItem + LeftItem;
                LeftNameItem = LeftItem.name;
                LeftText[2].text = SLeft + BaseItemName + LeftNameItem;
                // The held item must carry an IGrabbable, or reading IDobject throws.
                LeftGrabbable = LeftItem.GetComponent<IGrabbable>();
                IDLeft = LeftGrabbable.IDobject;
                LeftText[3].text = SLeft + BaseID + IDLeft.ToString();
            }
            else
            {
                // With an empty hand the ID text and IDLeft keep the last held item's value, and
                // the right side behaves the same way.
                LeftText[1].text = SLeft + BaseItem + "Nothing";
                LeftText[2].text = SLeft + BaseItemName + "Nothing";
                LeftNameItem = "NOTHING_LEFT";
            }
        }

        //Right 
        {
            ItemRight = RightH.HoldItem;
            if(ItemRight == true)
            {
                RightText[0].text = SRight + BaseBool + " True";
            }
            else
            {
                RightText[0].text = SRight + BaseBool + "false";
            }
            RightItem = RightH.ItemInHand;
            if(RightItem != null)
            {
                RightText[1].text = SRight + BaseItem + RightItem;
                RightNameItem = RightItem.name;
                RightText[2].text = SRight + BaseItemName + RightNameItem;
                RightGrabbable = RightItem.GetComponent<IGrabbable>();
                IDRight = RightGrabbable.IDobject;
                RightText[3].text = SRight + BaseID + IDRight.ToString();
            }
            else
            {
                RightText[1].text = SRight + BaseItem + "Nothing";
                RightText[2].text = SRight + BaseItemName + "Nothing";
                RightNameItem = "NOTHING_Right";
            }
        }
    }
}
