/*
 * Starts the scene change by raising the flag on the TransitionIntro component of the same object;
 * TransitionIntro's Update then does the loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class IntroLaunch : MonoBehaviour
{
    public string nameScene;

    Scene activeScene;

    TransitionIntro trans;
    void Start()
    {
        activeScene = SceneManager.GetActiveScene();

        trans = GetComponent<TransitionIntro>();
    }
    void Update()
    {
    }
    public void LauchSceneGame()
    {
        trans.doTheTranistion = true;
    }
}
