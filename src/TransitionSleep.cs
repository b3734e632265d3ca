using UnityEngine;

public class TransitionSleep : MonoBehaviour
{
    SetUpBeginning setUp;
    // Start is called before the first frame update
    void Start()
    {
        setUp = FindObjectOfType<SetUpBeginning>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            // Disables itself so the sleep transition can trigger only once.
            gameObject.SetActive(false);
            setUp.transition = true;
        }
    }
}
