using UnityEngine;

public class CreditsLaunch : MonoBehaviour
{
    TransitionFondue trans;
    bool launchTrans = false;
    // Start is called before the first frame update
    void Start()
    {
        trans = FindObjectOfType<TransitionFondue>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            // The credits transition fires only once, even if the player re-enters.
            if (!launchTrans)
            {
                trans.TransitionCredits();
                launchTrans = true;
            }
        }
    }
}
