/*
 * Makes the object follow the hand that holds it and counts how long it has been turned. While
 * IGrabbable reports it in hand, it picks the right or left hand reference from RefManager by
 * controller. It then takes the angle of that hand around the object in the world X-Y plane and
 * sets its local rotation to that angle about X, with a fixed 90 degree Y.
 */
using UnityEngine;

public class ManivelleScript : MonoBehaviour
{
    //RefItemHand
    public IGrabbable graData;

    float Xrot;
    float Yrot;
    float Zrot;

    public GameObject testObject;

    Vector3 StartRot;
    public float Decalz=0;
    public float Decaloffset = 0;

    //Current anglegoal
    public float CurrentAngle = 0;
    //Last angle don't stop change
    float lastAngle = 0;
    //Total angle to 360
    public float totalAngle = 0;

    //Current tiemr laps by rotation
    public float TimerCurrent = 0;


    void Start()
    {
        graData = this.GetComponent<IGrabbable>();

        Xrot = transform.rotation.eulerAngles.x;
        Yrot = transform.rotation.eulerAngles.y;
        Zrot = transform.rotation.eulerAngles.z;
        StartRot = transform.localEulerAngles;

    }

    // Update is called once per frame
    void Update()
    {
        if (graData.IsInHand == true)
        {
            if (graData.m_controller == OVRInput.Controller.RTouch)
            {
                testObject = RefManager.Instance.RightHandRef;

            }
            if (graData.m_controller == OVRInput.Controller.LTouch)
            {
                testObject = RefManager.Instance.LeftHandRef;

            }




            Vector2 start = new Vector2(this.transform.position.x, this.transform.position.y);

            Vector2 end = new Vector2(testObject.transform.position.x, testObject.transform.position.y) - start;

            // Atan2 gives -180 to 180 degrees. Example: a hand straight above the object gives end
            // (0, 1), an angle of 90 and a rotation of Euler(-90, 90, 0).
            float angle = Mathf.Rad2Deg * Mathf.Atan2(end.y, end.x);


            // The timer runs only on frames where the hand has moved the crank.
            if (lastAngle != angle)
            {
                TimerCurrent += Time.deltaTime;

            }
            lastAngle = angle;


            this.transform.localRotation = Quaternion.Euler(-angle, 90, 0);
        }

    }

    /// <summary>
    /// HandOffset must be set, which holds only while the object is in hand.
    /// </summary>
    public GameObject GetHand()
    {
        return graData.HandOffset.gameObject;
    }
    public GameObject removeHand()
    {
        return null;
    }
}
