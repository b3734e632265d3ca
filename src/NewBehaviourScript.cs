using FMODUnity;
using UnityEngine;
using FMOD.Studio;

/// <summary>
/// Empty component. Attaching it only adds its presence to the object.
/// </summary>
public class NewBehaviourScript: MonoBehaviour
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
