/*
 * Runs the final encounter once five or more cassettes are held. The goule object is shown, and
 * when its Goule life reaches zero, the player is sent to posRoom and triggerZone is enabled, a
 * single time. Holding K removes 100 life every frame.
 */
using UnityEngine;

public class SetUpEnd : MonoBehaviour
{
    public GameObject goule;
    public GameObject posRoom;
    public GameObject triggerZone;

    DataManager data;
    TransitionFondue fondue;
    bool transition;
    // Start is called before the first frame update
    void Start()
    {
        data = GetComponent<DataManager>();
        fondue = FindObjectOfType<TransitionFondue>();

        goule.SetActive(false);
        triggerZone.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (data.GetNumberCassettes() >= 5)
        {
            goule.SetActive(true);
            if (goule.GetComponent<Goule>().life <= 0 && !transition)
            {
                fondue.SetTransition(posRoom.transform.position);
                triggerZone.SetActive(true);
                transition = true;
            }

            if (Input.GetKey(KeyCode.K))
            {
                goule.GetComponent<Goule>().life -= 100;
            }
        }
    }
}
