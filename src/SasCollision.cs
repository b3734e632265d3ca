/*
 * Tracks whether an object tagged Player is inside this trigger: entry sets the flag, exit clears
 * it, and Start resets it to false.
 */
using UnityEngine;

public class SasCollision : MonoBehaviour
{
    [SerializeField]
    public bool playerOnIt;
    // Start is called before the first frame update
    void Start()
    {
        playerOnIt = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
            playerOnIt = true;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
            playerOnIt = false;
    }

    public bool GetPlayerOnIt()
    {
        return playerOnIt;
    }
}
