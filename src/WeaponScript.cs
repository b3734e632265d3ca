/*
 * Base for grabbable weapons that implements IGrabbable with plain properties. Start reads
 * IDobject from the IdObject on this object and then calls ObjectStart, and Update calls
 * ObjectUpdate each frame.
 */
using UnityEngine;





public class WeaponScript : MonoBehaviour, IGrabbable
{
   
    public int IDobject { get;   set; }

    public int StatePose { get;   set; }

    public GameObject HandOffset { get ;  set ; }
    public GameObject HandOffsetRot { get;set;}


    public bool ISFullGrabbable { get;  set; }

    public bool IsInHand { get;  set; }

    public bool Isdrop { get ; set ; }
    public bool IsCatch { get; set; }

    public bool handRight { get;  set; }

    public Rigidbody RB { get;  set; }

    public bool LerpHand { get;  set; }

    public GameObject Offset { get; set; }


    public OVRInput.Controller m_controller { set; get; }
    public InputManager inputManager { set; get; }

    public virtual void ObjectStart()
    {
        RB = GetComponent<Rigidbody>();

    }

    public virtual void ObjectUpdate()
    {

    }


    // Start is called before the first frame update
    void Start()
    {
        // IDobject is set before ObjectStart, so overrides can read it; without an IdObject this
        // throws and ObjectStart never runs.
        IDobject = GetComponent<IdObject>().ID;
        ObjectStart();

    }

    // Update is called once per frame
    void Update()
    {
        ObjectUpdate();

    }
}
