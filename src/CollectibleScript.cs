/*
 * Moves a grabbable item between the hand and free physics using two one-shot flags that this
 * class only reads and clears. On a catch it parents itself under HandOffset and turns kinematic;
 * on a drop it unparents, turns physics back on and forgets the hand references. ObjectStart and
 * ObjectUpdate are virtual and called from Start and Update, so a subclass can extend either step.
 * Each flag is cleared after it is handled, so a catch or a drop runs once.
 */
using UnityEngine;

public class CollectibleScript : MonoBehaviour, IGrabbable
{
    public int IDobject { get; set; }
    public int StatePose { get; set; }
    public GameObject HandOffset { get; set; }
    public GameObject HandOffsetRot { get; set; }
    public bool ISFullGrabbable { get; set; }
    public bool IsInHand { get; set; }
    public bool Isdrop { get; set; }
    public bool IsCatch { get; set; }
    public bool handRight { get; set; }
    public Rigidbody RB { get; set; }
    public bool LerpHand { get; set; }
    public GameObject Offset { get; set; }
    public OVRInput.Controller m_controller { get; set; }
    [SerializeField] private GameObject CollectibleOffset = null;
    [SerializeField] private int Pose = 0;
    public virtual void ObjectStart()
    {
        RB = GetComponent<Rigidbody>();
        ISFullGrabbable = false;
        // Objects tagged pistol_magazine keep their current pose when caught instead of being
        // snapped to the hand offset.
        if (transform.tag == "pistol_magazine")
        {
            ISFullGrabbable = true;
        }
        StatePose = Pose;

        Offset = CollectibleOffset;
    }
    public virtual void ObjectUpdate()
    {
        //InHand Associated
        if (IsCatch)
        {
            // A magazine is detached from its current parent before it is reparented to the hand.
            if (transform.tag == "pistol_magazine")
            {
                transform.parent = null;
            }
            if (ISFullGrabbable)
            {
                StarFullGrabbable();
            }
            else
            {
                StarUnFullGrabbable();
            }
            // While kinematic, physics no longer pulls the item away from the hand it is parented
            // to.
            RB.isKinematic = true;
            IsCatch = false;
        }

        //Drop Associated
        if (Isdrop)
        {
            RB.isKinematic = false;
            transform.parent = null;

            HandOffset = null;
            HandOffsetRot = null;
            Isdrop = false;
        }
    }
    void Start()
    {
        ObjectStart();
    }

    void Update()
    {
        ObjectUpdate();

    }

    public void StarFullGrabbable()
    {
        transform.parent = HandOffset.transform;
    }
    /// <summary>
    /// Places the item so that its Offset child sits on the hand. Example: an Offset at local
    /// position (0, 0.1, 0) with no rotation puts the item at local (0, -0.1, 0) under the hand.
    /// </summary>
    public void StarUnFullGrabbable()
    {
        transform.parent = HandOffset.transform;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.Inverse(Offset.transform.localRotation);
        transform.localPosition = Quaternion.Inverse(Offset.transform.localRotation) * -Offset.transform.localPosition;
    }
}
