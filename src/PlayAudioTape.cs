/*
 * Plays one of six audio tapes the first time the object is held, chosen by the audioTape index 0
 * to 5. On that first frame in hand it starts the matching sound on this object through
 * SoundManager. It also turns subtitles on and reports one collected tape through DataManager.
 * isPlayed then blocks any repeat. An index outside 0 to 5 plays nothing and leaves isPlayed
 * false, so the check runs again every frame.
 */
using UnityEngine;

public class PlayAudioTape : MonoBehaviour
{
    /// <summary>
    /// Public, so it can be set in the Inspector to keep a tape from playing at all.
    /// </summary>
    public bool isPlayed;
    public int audioTape;
    private DataManager data;
    // Start is called before the first frame update
    void Start()
    {
        data = FindObjectOfType<DataManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // A BaseGrabbable must be on this same object, because it is looked up with GetComponent
        // every frame.
        if (!isPlayed && GetComponent<BaseGrabbable>().IsInHand == true)
        {
            switch (audioTape)
            {
                // Each case maps index n to tape n + 1. Example: audioTape 2 plays AUDIO_TAPE3.
                case 0:
                    if (!isPlayed)
                    {
                        SoundManager.Instance.PlaymouvingSong(gameObject, SoundManager.SoundName.AUDIO_TAPE1);
                        data.GetSubTitles().SetSubtitlesActive(true);
                        isPlayed = true;
                        // Counted once per tape, because isPlayed is set just above.
                        data.AddCassette();
                    }
                    break;
                case 1:
                    if (!isPlayed)
                    {
                        SoundManager.Instance.PlaymouvingSong(gameObject, SoundManager.SoundName.AUDIO_TAPE2);
                        data.GetSubTitles().SetSubtitlesActive(true);
                        isPlayed = true;
                        data.AddCassette();
                    }
                    break;
                case 2:
                    if (!isPlayed)
                    {
                        SoundManager.Instance.PlaymouvingSong(gameObject, SoundManager.SoundName.AUDIO_TAPE3);
                        data.GetSubTitles().SetSubtitlesActive(true);
                        isPlayed = true;
                        data.AddCassette();
                    }
                    break;
                case 3:
                    if (!isPlayed)
                    {
                        SoundManager.Instance.PlaymouvingSong(gameObject, SoundManager.SoundName.AUDIO_TAPE4);
                        data.GetSubTitles().SetSubtitlesActive(true);
                        isPlayed = true;
                        data.AddCassette();
                    }
                    break;
                case 4:
                    if (!isPlayed)
                    {
                        SoundManager.Instance.PlaymouvingSong(gameObject, SoundManager.SoundName.AUDIO_TAPE5);
                        data.GetSubTitles().SetSubtitlesActive(true);
                        isPlayed = true;
                        data.AddCassette();
                    }
                    break;
                case 5:
                    if (!isPlayed)
                    {
                        SoundManager.Instance.PlaymouvingSong(gameObject, SoundManager.SoundName.AUDIO_TAPE6);
                        data.GetSubTitles().SetSubtitlesActive(true);
                        isPlayed = true;
                        data.AddCassette();
                    }
                    break;

            }
        }
    }
}
