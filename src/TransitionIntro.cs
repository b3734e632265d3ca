/*
 * Waits time seconds after doTheTranistion is raised, then loads sceneToLoad once.
 * isTransitionGoing stays true, so later flags are ignored. With time 2, loading starts on the
 * first frame the timer reaches 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class TransitionIntro : MonoBehaviour
{
    public bool doTheTranistion;
    public string sceneToLoad;
    public float time;

    bool isTransitionGoing;

    float timer;

    public Animator anim;

    IntroId intro;

    void Start()
    {
        timer = 0;
        // anim is replaced by the IntroId object's Animator; with no IntroId, the error is logged
        // and the next line throws.
        intro = FindObjectOfType<IntroId>();
        if(intro == null)
        {
            Debug.LogError("intro introuvable !");
        }
        anim = intro.GetComponent<Animator>();
    }
    void Update()
    {
        if (doTheTranistion && !isTransitionGoing)
        {
            if(timer >= time)
            {
                timer = 0;
                doTheTranistion = false;
                isTransitionGoing = true;
                SceneManager.LoadSceneAsync(sceneToLoad);
            }
            else
            {
                timer += Time.deltaTime;
            } 
        }
    }

    IEnumerator LoadTransitionCoroutine()
    {
        yield return new WaitForSeconds(2);
        SceneManager.LoadSceneAsync(sceneToLoad);
    }
}
