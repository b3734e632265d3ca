/*
 * Shows attachment previews on a held sniper while the other hand holds a matching part, and snaps
 * that part onto the weapon once it is brought close enough. Each frame it reads the grab state
 * from the parent IGrabbable and both hands from InputManager, picks the opposite hand's item,
 * turns on the preview whose ID matches, and measures the distance from that preview to the part.
 */
using UnityEngine;

public class HelperSniperScript : MonoBehaviour
{
    private InputManager inputManager; // Référence InputManager
    private OVRInput.Controller CurrentHoldController;
    private bool CurrentHoldLeft;
    private int IdItemOtherHand;
    [SerializeField] private GameObject ScopeshowObject, SilencerShowObject,CutShowObject;

    private bool ShowHelper;
    private bool SniperIsInHand;
    private GameObject ItemInHandRef;
    private GameObject offsetItem;
    private float distShow;


    private void Start()
    {
        
        inputManager = InputManager.Instance;
        
    }

    private void Update()
    {
        // Both values come from the nearest IGrabbable up the hierarchy and are re-read every
        // frame, so a change of holding hand is picked up at once.
        CurrentHoldController = GetComponentInParent<IGrabbable>().m_controller;
        SniperIsInHand = GetComponentInParent<IGrabbable>().IsInHand;

        // Previews can only appear when both hands report holding something.
        if (inputManager.grabL.HoldItem && inputManager.grabR.HoldItem) ShowHelper = true;
        else ShowHelper = false;
        
        if (ShowHelper && SniperIsInHand)
        {      
            
            // The other hand is the one not gripping the sniper; any controller other than RTouch
            // counts as the left hand, so the right hand's item is used.
            if (CurrentHoldController == OVRInput.Controller.RTouch)
            {
                IdItemOtherHand = inputManager.HandLeftID;
                ItemInHandRef = inputManager.grabL.ItemInHand;
            }
            else
            {
                IdItemOtherHand = inputManager.HandRightID;
                ItemInHandRef = inputManager.grabR.ItemInHand;
            }

            // At most one preview is active, since each one compares the same ID against a
            // different value.
            ScopeshowObject.SetActive(IdItemOtherHand == 39); //ID Scope 
            SilencerShowObject.SetActive(IdItemOtherHand == 310); //ID Silencer
            CutShowObject.SetActive(IdItemOtherHand == 311); //ID Cut Silencer

            if (ScopeshowObject.activeSelf || SilencerShowObject.activeSelf || CutShowObject.activeSelf)
            {

                // offsetItem and distShow are fields kept from earlier frames, and each is
                // overwritten only by the branch that matches the ID.
                if (IdItemOtherHand == 39)
                {
                    offsetItem = ScopeshowObject;
                    distShow = Vector3.Distance(ScopeshowObject.transform.position, ItemInHandRef.transform.position);
                }
                if (IdItemOtherHand == 310)
                {
                    offsetItem = SilencerShowObject;
                    distShow = Vector3.Distance(SilencerShowObject.transform.position, ItemInHandRef.transform.position);
                }
                if (IdItemOtherHand == 311)
                {
                    offsetItem = CutShowObject;
                    distShow = Vector3.Distance(CutShowObject.transform.position, ItemInHandRef.transform.position);
                }
                
                // Within 0.2 units of its preview, the part is attached: its collider is disabled,
                // the hand releases it, and it is parented here at the preview's local position
                // with no rotation.
                if (distShow < .2f)
                {
                    ItemInHandRef.GetComponent<BoxCollider>().enabled = false;

                    ItemInHandRef.GetComponentInParent<FinalHandScript>().UnGrabbObjectOther();
             
                    ItemInHandRef.transform.parent = transform;
                    ItemInHandRef.transform.localPosition = offsetItem.transform.localPosition;
                    ItemInHandRef.transform.localRotation = Quaternion.identity;
                    
                    // Clearing the reference stops the rest of this frame from touching the
                    // attached part; the field is reassigned from InputManager on the next frame.
                    ItemInHandRef = null;
                    
                    // Only the silencer ID marks the weapon as silenced; the other parts attach
                    // without changing FireWeaponGrabbable.
                    if (IdItemOtherHand == 310) GetComponentInParent<FireWeaponGrabbable>().HaveSilence = true;
                }
                  
            }

        }
        else
        {
            // If either hand is empty or the sniper is not held, all previews are hidden.
            ScopeshowObject.SetActive(false); 
            SilencerShowObject.SetActive(false); 
            CutShowObject.SetActive(false); 
        }
        

    }

 
}
