/*
 * Flashlight whose TorchPower drains by UnloadPowerSpeed per second while on, is clamped to 0 to
 * 100, and lights the child Light only while on with power left.
 */
using UnityEngine;

public class Torch : MonoBehaviour
{
    [SerializeField]public bool  torchLightOn;
    [SerializeField]public float TorchPower;
    [SerializeField]public float UnloadPowerSpeed;
    // Start is called before the first frame update
    void Start()
    {
        // Start overwrites the inspector values, so a full charge lasts 100 seconds while lit.
        torchLightOn = false;
        TorchPower = 100;
        UnloadPowerSpeed = 1f;
    }

    // Update is called once per frame
    void Update()
    {
        if (torchLightOn && TorchPower > 0)
        {
            TorchPower -= UnloadPowerSpeed * Time.deltaTime;
        }

        if(TorchPower <= 0)
        {
            TorchPower = 0;
        }

        if(TorchPower >= 100)
        {
            TorchPower = 100;
        }

        if (torchLightOn && TorchPower>0)
        {
            gameObject.transform.GetComponentInChildren<Light>().enabled = true;
        }
        else
        {
            gameObject.transform.GetComponentInChildren<Light>().enabled = false;

        }

        // The H key adds 50 after this frame's clamp, so like SetTorchPower it can exceed 100
        // until the next Update.
        if (Input.GetKeyDown(KeyCode.H))
        {
            TorchPower += 50;
        }





    }


    public void SetTorchPower(int _collectedPower)
    {
        TorchPower += _collectedPower;
    }
}
