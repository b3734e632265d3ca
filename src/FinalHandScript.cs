/*
 * Runs grabbing for one Touch controller. Each frame the hand trigger value is compared with last
 * frame's value. Rising past grabBegin grabs the first object in a candidate list filled by this
 * trigger collider, and falling past grabEnd releases the item and throws it with the controller's
 * velocity. GrabbObject either parents the item at once or eases it toward its offset over several
 * frames. It writes the item's IdObject.ID into InputManager for this hand, and
 * CurrentCandidatePose reports a pose number for the hovered or held item.
 */
using System.Collections.Generic;
using UnityEngine;

public class FinalHandScript : MonoBehaviour
{
    public GameObject ItemInHand;
    [SerializeField]
    public OVRInput.Controller m_controller;
	public float grabBegin = 0.55f;
	public float grabEnd = 0.35f;
    private float m_prevFlex;
	private List<GameObject> CandidateGrab = new List<GameObject>();
    public bool HoldItem;
    public int CurrentCandidatePose;
    private InputManager inputManager;
    private bool LerpObject = false;

    private Transform SavePrentObject;
    private Transform SaveLocalObject;

    // Start is called before the first frame update
    void Start()
    {
        inputManager = InputManager.Instance;
    }
    private void Update()
    {
        // The old value is kept before the new read so that only a crossing counts. With grabBegin
        // at 0.55, going from 0.5 to 0.6 grabs, but going from 0.6 to 0.7 does nothing.
        float prevFlex = this.m_prevFlex;
        this.m_prevFlex = OVRInput.Get(OVRInput.Axis1D.PrimaryHandTrigger, m_controller);
        CheckForGrabOrRelease(prevFlex);



        // GrabbObject takes CandidateGrab[0], and the list is only cleared on release, so while
        // the held item stays listed it also sets this pose.
        if(CandidateGrab.Count != 0 && CandidateGrab[0] != null)
        {

            CurrentCandidatePose = CandidateGrab[0].GetComponent<IGrabbable>().StatePose;

            
        }
        else 
        {
            CurrentCandidatePose = 0;
        }

        if (HoldItem)
        {
            FireWeaponGrabbable fw = null;
            try
            {
                // If ItemInHand is null this call throws, and the catch logs it and leaves fw
                // null, so the firearm branch is skipped.
                fw = ItemInHand.GetComponent<FireWeaponGrabbable>();
            }
            catch(System.Exception e)
            {
                Debug.Log(e.Message);
            }
            
            // Applies to firearms only: while the index trigger is pressed, the pose is the weapon's
            // StartPose with a zero appended, e.g. 3 becomes 30, until the trigger drops under 0.1
            // and the weapon's StartPose is restored.
            if(fw)
            {
                if (OVRInput.Get(OVRInput.Axis1D.PrimaryIndexTrigger, m_controller) >= 0.1)
                {
                    string newPose = fw.StartPose.ToString();
                    newPose += "0";
                    CurrentCandidatePose = int.Parse(newPose);
                }
                else
                {
                    CurrentCandidatePose = fw.StartPose;
                }
            }
           
        }
        // LerpObject stays true until placement ends, so GrabbObject runs every frame, starting on
        // the frame of the press because CheckForGrabOrRelease runs first.
        if(LerpObject && HoldItem)
        {
            GrabbObject();
        }
    }

    protected void CheckForGrabOrRelease(float prevFlex) 
    {
		if ((m_prevFlex >= grabBegin) && (prevFlex < grabBegin)) 
        {

            // Candidates destroyed or turned off while in the trigger are dropped first.
            CandidateGrab.RemoveAll(c => !c || !c.activeInHierarchy);
            if(CandidateGrab.Count != 0 && !HoldItem)
            {
                
                LerpObject = true;
                HoldItem = true;
            }




		} 
        else if ((m_prevFlex <= grabEnd) && (prevFlex > grabEnd)) 
        {
            
            // The gap between grabEnd 0.35 and grabBegin 0.55 keeps a trigger resting near one
            // threshold from toggling each frame. The hand's ID is cleared even when nothing is
            // held.
            if (m_controller == OVRInput.Controller.RTouch)
            {
                inputManager.HandRightID = 0;
            }
            else if (m_controller == OVRInput.Controller.LTouch)
            {
                inputManager.HandLeftID = 0;
            }
            if (HoldItem)
            {
                HoldItem = false;
                BaseGrabbable bs = ItemInHand.GetComponent<BaseGrabbable>();
                // Items flagged IsNotGrabbable keep their parent and physics. Other items become
                // dynamic and take the controller's velocity, rotated by the hand's world rotation
                // because OVRInput reports it in tracking space.
                if(!bs.IsNotGrabbable)
                {
                    bs.RB.isKinematic = false;
                    bs.RB.velocity = transform.rotation * OVRInput.GetLocalControllerVelocity(m_controller);
                    bs.RB.angularVelocity = transform.rotation * OVRInput.GetLocalControllerAngularVelocity(m_controller);
                    if(SavePrentObject == null)
                    {
                        ItemInHand.transform.parent = null;
                    }
                    else
                    {
                        ItemInHand.transform.parent = SavePrentObject; 
                    }
                }

                bs.IsInHand = false;
                ItemInHand = null;
                bs.m_controller = OVRInput.Controller.None;
                CurrentCandidatePose = 0;
                bs = null;
                this.transform.localPosition = Vector3.zero;
                this.transform.localRotation = Quaternion.identity;

                // ForcedRelease empties the candidate list, so objects already inside the trigger
                // must leave and re-enter before they can be grabbed.
                ForcedRelease();
            }
        }
    }

    private void GrabbObject()
    {
        ItemInHand = CandidateGrab[0];
        BaseGrabbable bs = ItemInHand.GetComponent<BaseGrabbable>();
        bs.IsInHand = true;
        bs.m_controller = m_controller;
        // If the item has no IdObject, an error is logged and the hand's ID in InputManager is
        // left unchanged.
        if(!ItemInHand.GetComponent<IdObject>()) 
        {
            Debug.LogError("PAS ID OBJECT SUR ITEM EN MAIN" + ItemInHand.name);
        }
        if(m_controller == OVRInput.Controller.RTouch && ItemInHand.GetComponent<IdObject>())
        {
            inputManager.HandRightID = ItemInHand.GetComponent<IdObject>().ID;
        }
        else if(m_controller == OVRInput.Controller.LTouch && ItemInHand.GetComponent<IdObject>())
        {
            inputManager.HandLeftID = ItemInHand.GetComponent<IdObject>().ID;
        }

        if(ItemInHand.GetComponent<BaseGrabbable>().IsNotGrabbable == false)
        {
            

            // A full grabbable is parented at its current offset in a single frame. Any other item
            // eases toward a pose that puts its Offset child on the hand's origin, aligned with
            // the hand.
            if(ItemInHand.GetComponent<BaseGrabbable>().ISFullGrabbable == true)
            {
                ItemInHand.transform.parent = this.transform;
                bs.RB.isKinematic = true;
                LerpObject = false;
            }
            else if(ItemInHand.GetComponent<BaseGrabbable>().ISFullGrabbable == false && LerpObject == true)
            {
                HoldItem = true;
                bs.RB.isKinematic = true;
                ItemInHand.transform.parent = transform;

                // With offset rotation r and offset position o, placing the item at inverse(r)
                // times -o with rotation inverse(r) puts the Offset child at inverse(r)(-o) +
                // inverse(r)o, which is zero in hand space.
                Vector3 newPosition =  (Quaternion.Inverse(bs.Offset.transform.localRotation) * (-bs.Offset.transform.localPosition));

                // Each frame covers SpeedLerp times deltaTime of the remaining gap, so SpeedLerp
                // 10 at 0.011 s moves 11 percent and the approach slows as it nears.
                ItemInHand.transform.localPosition = Vector3.Lerp(ItemInHand.transform.localPosition, newPosition, bs.SpeedLerp*Time.deltaTime);
                ItemInHand.transform.localRotation = Quaternion.Lerp(ItemInHand.transform.localRotation, Quaternion.Inverse(bs.Offset.transform.localRotation), bs.SpeedLerp*Time.deltaTime);

                // Vector3 equality in Unity is approximate, so the easing stops once the position
                // is within that tolerance, and rotation is not checked.
                if(ItemInHand.transform.localPosition == newPosition)
                {
                    LerpObject = false;
                }
            }
            



        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(!HoldItem)
        {
            // Every IGrabbable on the collider or its parents that is not already in a hand is
            // added, so an object with several colliders can be listed more than once.
            if(other.GetComponentsInParent<IGrabbable>().Length != 0)
            {
                foreach(IGrabbable grabbable in other.GetComponentsInParent<IGrabbable>())
                {
                    
                    if(!grabbable.IsInHand)
                    {
                        CandidateGrab.Add(((MonoBehaviour)grabbable).gameObject);
                    }
                }
                
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        
        if(other.GetComponentsInParent<IGrabbable>().Length != 0)
        {
            foreach(IGrabbable grabbable in other.GetComponentsInParent<IGrabbable>())
            {
                
                // List.Remove drops one occurrence per call, so an entry added through a second
                // collider stays until that collider exits as well.
                if(CandidateGrab.Contains(((MonoBehaviour)grabbable).gameObject))
                {
                    CandidateGrab.Remove(((MonoBehaviour)grabbable).gameObject);
                }
            
            }
        }
    }




    /// <summary>
    /// Releases without throwing: the item goes to the scene root and its Rigidbody is left
    /// untouched. ItemInHand must be set.
    /// </summary>
    public void UnGrabbObjectOther()
    {
        if (m_controller == OVRInput.Controller.RTouch)
        {
                inputManager.HandRightID = 0;
        }
        else if (m_controller == OVRInput.Controller.LTouch)
        {
            inputManager.HandLeftID = 0;
        }
        HoldItem = false;
        BaseGrabbable bs = ItemInHand.GetComponent<BaseGrabbable>();

        bs.IsInHand = false;
        ItemInHand.transform.parent = null;
        ItemInHand = null;
        CurrentCandidatePose = 0;
        bs.m_controller = OVRInput.Controller.None;


        ForcedRelease();
    }

    /// <summary>
    /// Each remaining candidate is marked out of hand and returned to its StartParent or the root,
    /// so each one must carry IGrabbable and BaseGrabbable.
    /// </summary>
    private void ForcedRelease()
    {
        for(int i = 0; i < CandidateGrab.Count; i++)
        {
            CandidateGrab[i].GetComponent<IGrabbable>().IsInHand = false;
            if(CandidateGrab[i].GetComponent<BaseGrabbable>().StartParent != null)
            {
                CandidateGrab[i].GetComponent<BaseGrabbable>().gameObject.transform.parent = CandidateGrab[i].GetComponent<BaseGrabbable>().StartParent;
            }
            else
            {
                CandidateGrab[i].transform.parent = null;
            }
        }
        CandidateGrab.Clear();
    }
}
