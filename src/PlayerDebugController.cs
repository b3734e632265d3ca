/*
 * Moves a non-VR debug player with keyboard and mouse. Mouse X turns the body, and mouse Y pitches
 * the cam object at a fifth of that speed. Movement sets the Rigidbody velocity only while
 * IsGrounded finds ground. A jump starts LeaveGround, which makes IsGrounded report false for 0.8
 * s, so movement input cannot overwrite the jump velocity during that time.
 */
using UnityEngine;
using System.Collections;

public class PlayerDebugController : MonoBehaviour
{
    [SerializeField]
    private float speedRotation;
    [SerializeField]
    private float speedTranslation;
    [SerializeField]
    private float speedJump;
    [SerializeField]
    private GameObject cam;
    private Rigidbody rigidbody;
    bool canJump = true;
    private Vector3 groundNormal;
    // Start is called before the first frame update
    void Start()
    {
        rigidbody = GetComponent<Rigidbody>();
    }
    public IEnumerator LeaveGround()
    {
        canJump = false;
        yield return new WaitForSeconds(0.8f);
        canJump = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsGrounded())
        {
            if (Input.GetButtonDown("Jump"))
            {
                Vector3 vel = rigidbody.velocity;
                vel.y = speedJump;
                rigidbody.velocity = vel;
                StartCoroutine(LeaveGround());
            }
            else
            {
                // Crossing the ground normal with the body axes gives directions along the slope;
                // on flat ground, with the normal straight up, these equal transform.right and
                // transform.forward.
                Vector3 right = Vector3.Cross(groundNormal, transform.forward);
                Vector3 forward = Vector3.Cross(groundNormal, -transform.right);
                // Velocity is replaced, not added, so with no input the body stops at once,
                // vertical speed included.
                rigidbody.velocity = (right * Input.GetAxisRaw("Horizontal") * speedTranslation) +
                                     (forward * Input.GetAxisRaw("Vertical") * speedTranslation);
            }
        }
        transform.Rotate(new Vector3(0, 1, 0), Input.GetAxis("Mouse X") * Time.deltaTime * speedRotation);
        cam.transform.Rotate(new Vector3(1, 0, 0), -Input.GetAxis("Mouse Y") * Time.deltaTime * speedRotation /5);
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
    public bool IsGrounded()
    {
        RaycastHit hit;
        // The ray starts 0.1 above the body origin and is 0.2 long, so it finds ground up to 0.1
        // below the origin.
        if (canJump && Physics.Raycast(rigidbody.position + Vector3.up * 0.1f, Vector3.down, out hit, 0.2f))
        {
            groundNormal = hit.normal;
            return true;
        }
        // A zero normal is left when airborne; movement reads the normal only after a true result.
        groundNormal = Vector3.zero;
        return false;
    }
}
