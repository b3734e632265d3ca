/*
 * After 15 seconds it makes the object's Rigidbody non-kinematic so it falls under physics, then
 * removes this component. If the object is grabbed before then, the component removes itself
 * without touching the Rigidbody.
 */
using UnityEngine;

public class TempUpdateCollectable : MonoBehaviour
{
    float timerForDown;
    float timerDown;
    bool drop;
    // Start is called before the first frame update
    void Start()
    {
        timerForDown = 15;
        timerDown = 0;
        drop = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!drop)
        {
            timerDown += Time.deltaTime;
            if (timerDown >= timerForDown)
            {
                timerDown = 0;
                drop = true;
                gameObject.GetComponent<Rigidbody>().isKinematic = false;
                Destroy(gameObject.GetComponent<TempUpdateCollectable>());
            }
        }
        // Checked every frame, so a grab at any point before the 15 seconds end cancels the
        // delayed fall.
        if (GetComponent<BaseGrabbable>() && GetComponent<BaseGrabbable>().IsInHand == true)
        {
            Destroy(gameObject.GetComponent<TempUpdateCollectable>());
        }

        
    }
}
