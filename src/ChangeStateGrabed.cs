using UnityEngine;

public class ChangeStateGrabed : MonoBehaviour
{
    private ScriptWatch watch;
    // Start is called before the first frame update
    void Start()
    {
        watch = FindObjectOfType<ScriptWatch>();
    }

    // Update is called once per frame
    void Update()
    {
        // Once the key has been held, the watch stays on the next target. Nothing resets
        // changeInState.
        if(GetComponent<BaseGrabbable>().IsInHand == true)
        {
            watch.changeInState = 1;
        }
    }
}
