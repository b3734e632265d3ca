/*
 * Calls SetTorchPower(50) on the scene's Torch when this object collides with a GameObject named
 * Player, then destroys this object.
 */
using UnityEngine;

public class TorchBattery : MonoBehaviour
{
    private Torch torch;

    private void Start()
    {
        torch = FindObjectOfType<Torch>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name == "Player")
        {
            torch.SetTorchPower(50);
            Destroy(this.gameObject);
        }
    }
}
