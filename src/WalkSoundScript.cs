using UnityEngine;

public class WalkSoundScript : MonoBehaviour
{
    Vector3 lastPosition;
    float CurrentDistStep;
    [SerializeField]
    float LimitDistStep;
    // Start is called before the first frame update
    void Start()
    {
        SoundManager.Instance.PlayAmbianceMouvingSong(gameObject, SoundManager.SoundName.AMBIANCEBASE); // Ambiance !!!!
        CurrentDistStep = 0;
        lastPosition = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // This is straight-line distance from the last step point, not path length, so walking in
        // small circles may never reach the limit.
        CurrentDistStep = Vector3.Distance(lastPosition, gameObject.transform.position);
        // Plays one footstep each time the player moves more than LimitDistStep from the previous
        // step point, then resets that point.
        if (CurrentDistStep > LimitDistStep) // Perso
        {
            SoundManager.Instance.PlayStaticSong(gameObject, SoundManager.SoundName.WALKPERSO);
            CurrentDistStep = 0;
            lastPosition = gameObject.transform.position;
        }
    }
}
