using UnityEngine;

/// <summary>
/// Subtitle display for the audio tapes. When a tape starts it shows that tape's narrator text,
/// taken from RecordsManager by the number of tapes already played.
/// </summary>
public class FollowSubtitles : MonoBehaviour
{
    /// <summary>
    /// The text that shows the subtitles; looked up in children if unset.
    /// </summary>
    [SerializeField]
    private TextMesh subtitlesText;

    private RecordsManager records;
    private DataManager data;

    // Use this for initialization
    void Start()
    {
        if (!subtitlesText)
        {
            subtitlesText = GetComponentInChildren<TextMesh>();
        }
        records = FindObjectOfType<RecordsManager>();
        data = FindObjectOfType<DataManager>();
    }

    /// <summary>
    /// Shows the text of the tape being started, or hides the subtitles.
    /// </summary>
    /// <param name="_active">If set to <c>true</c> show the current tape's text.</param>
    public void SetSubtitlesActive(bool _active)
    {
        // Called as a tape starts and before DataManager.AddCassette, so the cassette count is
        // the index of that tape.
        if (_active)
        {
            subtitlesText.text = records.GetRecordsText(data.GetNumberCassettes());
        }
        subtitlesText.gameObject.SetActive(_active);
    }
}
