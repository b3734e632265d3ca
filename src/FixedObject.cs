using UnityEngine;

/// <summary>
/// Grabbable with no behaviour of its own; subclasses override ObjectStart and ObjectUpdate instead
/// of Start and Update.
/// </summary>
public class FixedObject : MonoBehaviour, IGrabbable
{
    public int IDobject { get;  set;}

    public int StatePose { get;  set;}

    public GameObject HandOffset { get;  set; }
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

    public virtual void ObjectStart()
    {

    }

    // Update is called once per frame
    public virtual void ObjectUpdate()
    {



    }


    // Start is called before the first frame update
    void Start()
    {
        ObjectStart();
    }

    // Update is called once per frame
    void Update()
    {
        ObjectUpdate();

    }


  

   
}
