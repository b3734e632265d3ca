using UnityEngine;

public class LocomtionScript : MonoBehaviour {

    [SerializeField]
    private CharacterController character;
    [SerializeField]
    private GameObject LookATCam;

    [SerializeField]
    private GameObject Left;
    [SerializeField]
    private GameObject Right;

    private Vector3 LastPos ;

    private float Dist;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (OVRInput.Get(OVRInput.Button.One, OVRInput.Controller.Active))
        {
            // Speed comes from how far the left controller moved since the last frame, so swinging
            // the arm moves the player along the camera's forward direction.
            Dist = Vector3.Distance(LastPos, Left.transform.position);
            character.transform.position += LookATCam.transform.forward* Dist * Time.deltaTime * 10f;
        }

        // Updated every frame, even without the button held, so the first pressed frame does not
        // count a large jump.
        LastPos = Left.transform.position;
    }
}
