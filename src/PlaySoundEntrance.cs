using UnityEngine;

public class PlaySoundEntrance : MonoBehaviour
{
    bool isPlayed = false;
    DataManager data;
    // Start is called before the first frame update
    void Start()
    {
        data = FindObjectOfType<DataManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            if (!isPlayed)
            {
                // Plays on the player rather than at this trigger, so the voice follows the
                // player.
                SoundManager.Instance.PlayAmbianceMouvingSong(data.GetPlayer().gameObject, SoundManager.SoundName.VOIXALONE);
                isPlayed = true;
            }
        }
    }
}
