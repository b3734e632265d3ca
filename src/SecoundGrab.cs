/*
 * Second grip of a two-handed weapon, grabbable through BaseGrabbable and deactivated once
 * ObjectStart runs. While it is held with one hand's ID 24 and the other's 25, Update moves the
 * second hand's reference onto this grip. LateUpdate, running after that move, aims the weapon
 * hand's reference at the second hand's anchor and the second hand's reference at TargetLookAt.
 * The left and right branches mirror each other.
 */
using UnityEngine;

public class SecoundGrab : BaseGrabbable
{

    [SerializeField] private GameObject CollectibleOffset;
    [SerializeField] private int Pose;
    [SerializeField] private GameObject TargetLookAt;



    bool holdWeaponRightHand = true;

    RefManager Refmanager;

    GameObject LastRefPosHand;
    bool lerpHandBasedrop;
    bool lerpHandBasecatch;

    public override void ObjectStart()
    {
        base.ObjectStart();
        // This throws without an IdObject on the same object; StatePose starts at the serialized
        // Pose.
        IDobject = GetComponent<IdObject>().ID;
        Offset = CollectibleOffset;
        Refmanager = RefManager.Instance;
        StatePose = Pose;
        // An inactive object gets neither Update nor LateUpdate until it is activated again.
        this.gameObject.SetActive(false);
    }

    private void Update()
    {


        #region Focuserla
        if (IsInHand)
        {
            if (InputManager.Instance.HandRightID == 24 && InputManager.Instance.HandLeftID == 25)
            {
                Refmanager.LeftHandRef.transform.position = transform.position;
            }
        }
     

        if (IsInHand)
        {
            if (InputManager.Instance.HandLeftID == 24 && InputManager.Instance.HandRightID == 25)
            {
                Refmanager.RightHandRef.transform.position = transform.position;
            }
        }
        #endregion

    }

    private void LateUpdate()
    {
        #region FocuserLate

        if (IsInHand)
        {
            if (InputManager.Instance.HandRightID == 24 && InputManager.Instance.HandLeftID == 25)
            {
                Refmanager.RightHandRef.transform.LookAt(Refmanager.AnchorLeftHandRef.transform);
                Refmanager.LeftHandRef.transform.LookAt(TargetLookAt.transform);
            }
        }
        if (IsInHand)
        {
            if (InputManager.Instance.HandLeftID == 24 && InputManager.Instance.HandRightID == 25)
            {
                Refmanager.LeftHandRef.transform.LookAt(Refmanager.AnchorRightHandRef.transform);
                Refmanager.RightHandRef.transform.LookAt(TargetLookAt.transform);


            }
        }
        #endregion


    }




}
