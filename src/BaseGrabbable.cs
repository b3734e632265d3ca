/*
 * Holds the state of an object that a hand can pick up. Start reads the ID from IdObject and then
 * calls the virtual ObjectStart, and Update forwards to the virtual ObjectUpdate, so subclasses
 * extend those hooks rather than Unity's messages. Hand scripts write HandOffset, IsInHand and the
 * other properties. The Star methods then parent the object under HandOffset, and
 * StarUnFullGrabbable also eases it toward the inverse of Offset's local pose. VelocityAvarage
 * averages whatever samples AvarageVelo holds.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseGrabbable : MonoBehaviour, IGrabbable
{
    [SerializeField]
    public GameObject ObjectOffset;

    public int IDobject { get; set; }

    [SerializeField]
    public int Pose;

    [SerializeField]
    public float SpeedLerp;

    public int StatePose { get ; set ; }

    public GameObject HandOffset { get ; set ; }
    public GameObject HandOffsetRot { get ; set ; }
    public bool ISFullGrabbable { get; set; }
    public bool IsInHand { get ; set ; }
    public bool Isdrop { get ; set; }
    public bool IsCatch { get; set; }
    public bool handRight { get ; set; }
    public Rigidbody RB { get ; set; }
    public bool LerpHand { get; set; }
    public GameObject Offset { get ; set ; }

    public OVRInput.Controller m_controller { get; set; }
    public InputManager inputManager { get ; set ; }

    private Vector3 LastPos;
    private Vector3 CurrentVect;

    private int MaxAvarage = 10;

    List<Vector3> AvarageVelo = new List<Vector3>();

    public Vector3 VelocityAvarageVec;

    public bool IsNotGrabbable = false;

    public int StartPose;

    private bool otherdrop = false;

    public Transform StartParent;
    public Transform Startlocaltransform;


    public virtual void ObjectStart()
    {
        RB = GetComponent<Rigidbody>();
        ISFullGrabbable = false;
        // The inspector Pose seeds both values, so StartPose keeps the first value after StatePose
        // changes.
        StatePose = Pose;
        StartPose = StatePose;
        Offset = ObjectOffset;

        LastPos = transform.position;
        StartParent = null;
        if (transform.parent != null)
        {
            StartParent = transform.parent;
            
            if (Startlocaltransform == null)
            {
                // This stores a reference to the Transform itself, so it follows later moves
                // rather than keeping the starting pose.
                Startlocaltransform = transform;
            }
        }
    }

    public virtual void ObjectUpdate()
    {

    }

    public void StarFullGrabbable()
    {
        transform.parent = HandOffset.transform;
    }

    public void StarUnFullGrabbable()
    {
        transform.parent = HandOffset.transform;

        // Local position that brings Offset's local point onto the hand origin: Offset at (0, 0.1,
        // 0) with no rotation gives (0, -0.1, 0).
        Vector3 vectlocal = Quaternion.Inverse(Offset.transform.localRotation) * - Offset.transform.localPosition;

        // Each call covers only a fraction of the gap, so this must run every frame to converge:
        // with SpeedLerp 10 at 60 fps, about a sixth of the remaining gap closes per frame.
        transform.localPosition = Vector3.Lerp(transform.localPosition, vectlocal, SpeedLerp * Time.deltaTime);
        transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Inverse(Offset.transform.localRotation), SpeedLerp * Time.deltaTime);
    }

    public void DropOther()
    {
        otherdrop = true;
        // The hand is reached through HandOffset, so it must still be set here, before the two
        // lines that clear it.
        HandOffset.GetComponent<FinalHandScript>().UnGrabbObjectOther();
        HandOffset = null;
        HandOffsetRot = null;       
    }

    // Use this for initialization
    void Start()
    {
        // Requires an IdObject on the same object, and sets IDobject before ObjectStart so
        // subclasses can read it there.
        IDobject = GetComponent<IdObject>().ID;
        ObjectStart();
    }

    // Update is called once per frame
    void Update()
    {
        ObjectUpdate();
    }

    public Vector3 VelocityAvarage()
    {
        Vector3 vectavarage = Vector3.zero;

        for (int i = 0; i< AvarageVelo.Count; i++)
        {
            vectavarage += AvarageVelo[i];
        }

        // With an empty sample list the average is zero.
        if (AvarageVelo.Count == 0)
            return vectavarage;
        return vectavarage/ AvarageVelo.Count;
    }
}
