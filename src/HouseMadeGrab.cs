using UnityEngine;
using System.Collections.Generic;

public class HouseMadeGrab : MonoBehaviour
{

	MyHandScript myhandScript;

	public GameObject ItemInHand;
	private GameObject offset;
	public IGrabbable ItemHandGrabbleScript;
	[SerializeField]
	private OVRInput.Controller m_controller = OVRInput.Controller.None;

	/// <summary>
	/// Hysteresis: a grab starts when the trigger rises past 0.55, and a release happens only when
	/// it falls below 0.35. This stops the hand flickering between grab and release near one
	/// threshold.
	/// </summary>
	public float grabBegin = 0.55f;
	public float grabEnd = 0.35f;

	private float m_prevFlex;

	List<GameObject> CandidateGrab = new List<GameObject>();

	public bool HoldItem;

    private bool IsRight= false;

    // Use this for initialization
    void Start()
	{
		offset = transform.GetChild(0).gameObject;
		myhandScript = GetComponent<MyHandScript>();

        if (m_controller == OVRInput.Controller.RTouch)
        {
            IsRight = true;
        }

    }


    void Update()
	{
		// Get the input trigger axis
		float prevFlex = m_prevFlex;
		m_prevFlex = OVRInput.Get(OVRInput.Axis1D.PrimaryHandTrigger, m_controller);


		CheckForGrabOrRelease(prevFlex);


        // If the other hand has taken the item (handRight was overwritten), this hand forgets it
        // without dropping it.
        if (HoldItem && ItemHandGrabbleScript.handRight != IsRight)
        {
            ItemInHand = null;
            HoldItem = false;
            ItemHandGrabbleScript = null;
        }
    }

	// Checks if we are hovering over a grabbable object... if so, grab it
	protected void CheckForGrabOrRelease(float prevFlex)
	{
		// Acts only on the frame the trigger crosses the threshold, so holding the trigger past it
		// does not grab again every frame.
		if (m_prevFlex >= grabBegin && prevFlex < grabBegin)
		{
			// Candidates destroyed or turned off while in the trigger are dropped first.
			CandidateGrab.RemoveAll(c => !c || !c.activeInHierarchy);
			if (CandidateGrab.Count != 0 && !HoldItem)
			{
				HoldItem = true;
				GrabbObject();
			}
		}
		else if (m_prevFlex <= grabEnd && prevFlex > grabEnd)
		{
			if (HoldItem)
			{
				HoldItem = false;
				UnGrabbObject();
			}
		}
	}


	void OnTriggerEnter(Collider other)
	{
        Debug.LogWarning("Size Candidate" + CandidateGrab.Count);

        // Each parent IGrabbable is added on every enter, so one object can be listed more than
        // once. Remove takes out only one copy per exit.
        IGrabbable[] GrabbableOtherParent = other.GetComponentsInParent<IGrabbable>();



        for(int i = 0; i < GrabbableOtherParent.Length; i++)
        {
            CandidateGrab.Add(((MonoBehaviour)GrabbableOtherParent[i]).gameObject);
        }


        if (other is IGrabbable)
        {
            CandidateGrab.Add(other.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        IGrabbable[] GrabbableOtherParent = other.GetComponentsInParent<IGrabbable>();


        for (int i = 0; i < GrabbableOtherParent.Length; i++)
        {
            if (CandidateGrab.Contains(((MonoBehaviour)GrabbableOtherParent[i]).gameObject))
            {
                CandidateGrab.Remove(((MonoBehaviour)GrabbableOtherParent[i]).gameObject);
            }
        }
    }

    void GrabbObject()
	{
        ///Set the Item in Hand Status
        Debug.LogWarning("GRAB");

        // The first candidate entered wins. The list is non-empty here because
        // CheckForGrabOrRelease checks Count.
        ItemInHand = CandidateGrab[0];
        ItemHandGrabbleScript = ItemInHand.GetComponent<IGrabbable>();

        ItemHandGrabbleScript.HandOffset = this.gameObject;
        ItemHandGrabbleScript.HandOffsetRot = offset;
        ItemHandGrabbleScript.handRight = IsRight;
        ItemHandGrabbleScript.IsInHand = true;
        ItemHandGrabbleScript.IsCatch = true;
    }

	void UnGrabbObject()
	{
		///Set the Item in Hand Status

		Debug.LogWarning("UnGRAB");

        // Isdrop is set for the item's own script to handle the drop. The hand only clears its own
        // references.
        ItemHandGrabbleScript.Isdrop = true;
        ItemHandGrabbleScript.IsInHand = false;
        ItemHandGrabbleScript = null;
		ItemInHand = null;
	}
}
