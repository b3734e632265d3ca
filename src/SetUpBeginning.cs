/*
 * Controls the opening while no cassette is collected. startAssets is shown, a set transition flag
 * calls fondue.Sleep once at the player, and endTransition or holding K plays a shot sound once
 * and reveals cassette0 and gouleDead. Once any cassette is counted, both startAssets and
 * gouleDead are hidden.
 */
using UnityEngine;

public class SetUpBeginning : MonoBehaviour
{
    public GameObject startAssets;
    public GameObject cassette0;
    public GameObject gouleDead;

    public bool transition;
    public bool endTransition;
    DataManager data;
    TransitionFondue fondue;
    Transform directLightTransform;

    bool isPlayedFire = false;
    bool isPlayedStory1 = false;
    bool isPlayedStory2 = false;
    // Start is called before the first frame update
    void Start()
    {
        // DataManager must be on this same object.
        data = GetComponent<DataManager>();
        fondue = FindObjectOfType<TransitionFondue>();

        gouleDead.SetActive(false);
        SoundManager.Instance.PlayAmbianceMouvingSong(data.GetPlayer().gameObject, SoundManager.SoundName.VOIXCARBROKEN);
    }

    // Update is called once per frame
    void Update()
    {
        if (data.GetNumberCassettes() == 0)
        {
            startAssets.SetActive(true);
            if (transition)
            {   
                fondue.Sleep(data.GetPlayer().gameObject.transform.position);
                // Cleared after use, so each true written by TransitionSleep causes a single Sleep
                // call.
                transition = false;
            }
            if (endTransition || Input.GetKey(KeyCode.K))
            {
                if (!isPlayedFire)
                {
                    SoundManager.Instance.PlaymouvingSong(data.GetPlayer().gameObject, SoundManager.SoundName.SHOT_GUN);
                    // This branch runs every frame, so the flag limits the sound to one play.
                    isPlayedFire = true;
                }

                cassette0.SetActive(true);
                gouleDead.SetActive(true);
            }
        }
        else
        {
            gouleDead.SetActive(false);
            startAssets.SetActive(false);
        }
    }
}
