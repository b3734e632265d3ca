using UnityEngine;

/// <summary>
/// Base for a sliding part that a second hand can grab; subclasses hook in through the three
/// virtual methods instead of the Unity callbacks.
/// </summary>
public class CulasseScript : MonoBehaviour
{
    protected Vector3 StartCulPos;
    protected Vector3 StartHandPos;
    public float OffsetLimit;
    protected float CurrentOffset;
    protected GameObject CurrentHand;
    protected GameObject PosGrab;
    protected Vector3 HandoffsetPos;
    protected bool isGrab;
    protected OVRInput.Controller Controller;
    protected BaseGrabbable baseGrab;
    // Start is called before the first frame update

    public virtual void StartCulasse()
    {
        // Rest position in local space, kept so a subclass can measure how far the part has been
        // pulled.
        StartCulPos = transform.localPosition;
        baseGrab = GetComponentInParent<BaseGrabbable>();

    }

    // Update is called once per frame
    public virtual void UpdateCulasse()
    {

    }

    public virtual void LateUpdateCulasse()
    {

    }

    void Start()
    {
        StartCulasse();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateCulasse();

    }

    

    private void LateUpdate()
    {
        LateUpdateCulasse();
    }

    void OnTriggerEnter(Collider other)
    {
        // Only reacts while the parent weapon is held and no hand has the slide yet; this throws
        // if the slide has no FireWeaponGrabbable above it.
        if (other.tag == "Hand" && gameObject.GetComponentInParent<FireWeaponGrabbable>().IsInHand == true && CurrentHand == null)
        {
    
            Controller = other.gameObject.GetComponent<FinalHandScript>().m_controller;
            // The grabbing hand must be empty and must not be the hand already holding the weapon.
            if (other.gameObject.GetComponent<FinalHandScript>().HoldItem == false && gameObject.GetComponentInParent<FireWeaponGrabbable>().m_controller != Controller)
            {
               

                // A fresh anchor child is created per grab and destroyed on exit, so at most one
                // exists while CurrentHand is set.
                PosGrab = new GameObject("offset");
                PosGrab.transform.parent = gameObject.transform;
                PosGrab.transform.localPosition = Vector3.zero;
                CurrentHand = other.gameObject;
                // World-space gap between hand and slide at the moment of grab, used as the zero
                // point for later movement.
                HandoffsetPos = CurrentHand.transform.position - transform.position;



            }
            else
            {

                // Clearing the controller marks the touch as not a grab.
                Controller = OVRInput.Controller.None;



            }

        }
    }



    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == CurrentHand)
        {

            CurrentHand = null;
            Controller = OVRInput.Controller.None;
            // Only reached for the hand stored on enter, so PosGrab was created for it.
            Destroy(PosGrab.gameObject);
            PosGrab = null;


        }
    }
}
