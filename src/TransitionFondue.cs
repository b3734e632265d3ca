/*
 * Fades the screen around player moves and scene changes by setting Animator bools. SetTransition
 * and Sleep store a respawn point and start the fade unless doTheTranistion is set. TeleportPlayer
 * moves the player and clears the bools. EndTeleportPlayer gives control back and calls
 * PlayerStats.EndOfDie.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TransitionFondue : MonoBehaviour
{
    public bool doTheTranistion;
    public Animator anim;
    GameObject player;
    Vector3 respawn;

    SetUpBeginning setUp;

    Scene actualScene;


    // Start is called before the first frame update
    void Start()
    {
        // Throws if no PlayerStats is in the scene at start.
        player = FindObjectOfType<PlayerStats>().gameObject;
        setUp = FindObjectOfType<SetUpBeginning>();
        actualScene = SceneManager.GetActiveScene();
    }

    public void SetTransition(Vector3 _respawn)
    {
        if (!doTheTranistion)
        {
            respawn = _respawn;
            anim.SetBool("transition", true);
        }
    }

    public void Sleep(Vector3 _respawn)
    {
        if (!doTheTranistion)
        {
            respawn = _respawn;
            anim.SetBool("sleep", true);
        }
    }

    public void TeleportPlayer()
    {
        if(player != null)
        {
            // An enabled CharacterController would override a direct position change, so it stays
            // off until EndTeleportPlayer.
            player.GetComponent<CharacterController>().enabled = false;
            doTheTranistion = false;
            player.transform.position = respawn;
            anim.SetBool("transition", false);
            anim.SetBool("sleep", false);
        }
    }

    public void EndTeleportPlayer()
    {
        player.GetComponent<CharacterController>().enabled = true; 
        player.GetComponent<PlayerStats>().EndOfDie();
    }

    public void TransitionEnd()
    {
        setUp.endTransition = true;
    }

    public void TransitionCredits()
    {
        anim.SetBool("credits", true);
    }

    public void EndTransitionCredits()
    {
        anim.SetBool("credits", false);
    }

    //fonction pour lancer les credits
    public void LaunchCredits()
    {
        // Unloads the scene captured in Start and loads the Credits scene, both asynchronously.
        SceneManager.UnloadSceneAsync(actualScene);
        SceneManager.LoadSceneAsync("Credits");
    }
}
