/*
 * Unlocks a door once its fuse object is active, the player is in range, the lever is tilted and
 * the crank has turned long enough, and it shows progress by swapping the Machine material's
 * emission texture. The script also runs in edit mode, so these texture changes happen in the
 * editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SystemLockerDoorScript : MonoBehaviour
{
    [SerializeField] public Material Machine;
    [SerializeField] private Material Signal;
    [SerializeField] private GameObject Levier;
    [SerializeField] private GameObject Manivelle;
    [SerializeField] private GameObject Fusible;
    [SerializeField] private DoorBehaviourScript door;

    [SerializeField] private TextMesh text;

    [SerializeField] private Texture Off_Of_Off_SystemDoor;
    [SerializeField] private Texture On_Off_Off_SystemDoor;
    [SerializeField] private Texture Off_On_Off_SystemDoor;
    [SerializeField] private Texture On_On_On_SystemDoor;
    public bool levierON = false;
    public bool ManivellON = false;
    public bool IsInRange = false;
    public float angle = 0;
    public float Lastangle = 0.0f;



    private bool AfterStart = false;


    void Start()
    {
        // Machine is a material, so each texture change applies to every renderer that uses it.
        Machine.SetTexture("_EmissionMap", Off_Of_Off_SystemDoor);
    }

    // Update is called once per frame
    void Update()
    {
        // The door is locked only on the first Update, and this script never locks it again after
        // unlocking it.
        if(!AfterStart)
        {
            door.Unlock = false;
            AfterStart = true;
        }
        if(Fusible.activeSelf && IsInRange)
        {
            // The texture is chosen from the flags of the previous frame, because the flags are
            // only updated below.
            if(levierON && ManivellON)
            {
                Machine.SetTexture("_EmissionMap", On_On_On_SystemDoor);
                door.Unlock = true;
            }else if(!levierON && ManivellON)
                Machine.SetTexture("_EmissionMap", Off_On_Off_SystemDoor);
            else if(levierON && !ManivellON )
                Machine.SetTexture("_EmissionMap", On_Off_Off_SystemDoor);
            else
                Machine.SetTexture("_EmissionMap", Off_Of_Off_SystemDoor);


            // The lever counts as on for local X angles strictly between 5 and 100 degrees, so 30
            // is on but 350, a tilt of -10, is off. The crank counts as on once its timer passes
            // 2.
            levierON = ((Levier.transform.localRotation.eulerAngles.x > 5) && Levier.transform.localRotation.eulerAngles.x < 100) ? true : false;
            ManivellON = (Manivelle.GetComponent<ManivelleScript>().TimerCurrent > 2) ? true: false ;

            Lastangle = Manivelle.transform.localRotation.eulerAngles.x;
            text.text = Lastangle.ToString();
        }

    }

    void OnTriggerEnter(Collider other) 
    {
        if (other.tag == "Player")
        {
            IsInRange = true;
        }
    }
    void OnTriggerExit(Collider other) 
    {
        if (other.tag == "Player")
        {
            IsInRange = false;
        }
    }
}
