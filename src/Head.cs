using UnityEngine;

public class Head : MonoBehaviour
{
    public BodyPart body;
    private DataManager data;


    private bool isPlayed;

    // Start is called before the first frame update
    void Start()
    {
        // DataManager must exist in the scene before the sound can be placed on the player.
        data = FindObjectOfType<DataManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (body != null && body.isDamaged)
        {

            // The headshot voice plays once per Head, at the player's position, on the first
            // damage seen.
            if (!isPlayed)
            {

                SoundManager.Instance.PlaymouvingSong(data.GetPlayer().gameObject, SoundManager.SoundName.VOIXHEADSHOT);
                isPlayed = true;
            }
        }
    }

}
