using UnityEngine;

/// <summary>
/// Has no behaviour. TransitionIntro finds it by type and takes the Animator from its GameObject.
/// </summary>
public class IntroId : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
