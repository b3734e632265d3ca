/*
 * Shows a floating text label when the player is near. Start copies descriptionText into the child
 * TextMesh. Each frame the label turns toward DescriptionManager's camera and sets the Animator's
 * descriptionOn flag. The distance test at the end of Update sets the flag, so the value applied
 * is the one from the previous frame.
 */
using UnityEngine;

public class ObjectDescriptionScript : MonoBehaviour {

    [SerializeField]
    private string descriptionText;
    Vector3 textToCamera;
    DescriptionManager descriptionManager;
    bool drawTextDescription;

    Animator descriptionAnim;

    IGrabbable grab;
    // Use this for initialization
    void Start()
    {
        textToCamera = Vector3.zero;
        drawTextDescription = false;

        gameObject.GetComponentInChildren<TextMesh>().text = descriptionText;
        descriptionManager = FindObjectOfType<DescriptionManager>();
        descriptionAnim = GetComponent<Animator>();
        grab = GetComponentInParent<IGrabbable>();
    }

    // Update is called once per frame
    void Update()
    {
        if (drawTextDescription)
        {
            textToCamera = descriptionManager.descriptionCamVR.transform.position - gameObject.transform.position;
            // Zeroing y keeps the label upright, so it turns only around the vertical axis.
            textToCamera.y = 0.0f;
            gameObject.transform.forward = textToCamera;

        }

        // This hides the label only for this frame's animator value; the distance test below can
        // turn it back on for the next frame.
        if (grab.IsInHand == true)
        {
            drawTextDescription = false;
        }

        descriptionAnim.SetBool("descriptionOn", drawTextDescription);

        if(Vector3.Distance(descriptionManager.descriptionCamVR.transform.position, transform.position) < 3)
        {
            drawTextDescription = true;
        }
        else
        {
            drawTextDescription =false;
        }
    }

    /// <summary>
    /// Trigger enter and exit set the flag between Updates. The next Update applies their value
    /// once, and its distance test then replaces it.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            drawTextDescription = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            drawTextDescription = false;
        }
    }
}
