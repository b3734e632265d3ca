/*
 * Caches scene services in Awake and holds the cassette count, the menu flag and a blocking object
 * for other scripts to query or change. Adding a cassette spawns the next one and resets
 * collectable spawning.
 */
using UnityEngine;

public class DataManager : MonoBehaviour
{
    public static DataManager dataManager;

    private SpawnCassette spawnCassette;
    private SoundManager soundManager;
    private SpawnCollectable spawnCollectable;
    private PlayerStats player;
    private FollowSubtitles subTitles;
    [SerializeField]
    private GameObject blocusZone1;
    [SerializeField]
    private int numberCassette = 0;
    [SerializeField]
    private bool inMenu = true;
    void Awake()
    {
        // SoundManager.Instance must already exist when Awake runs, since it is enabled here. A
        // missing player or subtitles object only logs a message, and its getter then returns
        // null.
        soundManager = SoundManager.Instance;
        soundManager.enabled = true;
        spawnCassette = FindObjectOfType<SpawnCassette>();
        spawnCollectable = FindObjectOfType<SpawnCollectable>();
        player = FindObjectOfType<PlayerStats>();
        if(player == null)
        {
            Debug.Log("Player est introuvable !");
        }
        subTitles = FindObjectOfType<FollowSubtitles>();
        if(subTitles == null)
        {
            Debug.Log("SubTitles est introuvable !");
        }
    }

    void Update()
    {
        // Pressing U takes the same path as any other call to AddCassette.
        if(Input.GetKeyDown(KeyCode.U))
        {
            AddCassette();
        }
    }

    public int GetNumberCassettes()
    {
        return numberCassette;
    }

    public void AddCassette()
    {
        // The count is raised before spawning, so the first call passes 1 to SpawnNewCassette. The
        // collectable spawner is optional and is skipped when absent.
        numberCassette ++;
        spawnCassette.SpawnNewCassette(numberCassette);
        if(spawnCollectable != null)
            spawnCollectable.ResetSpawn();
    }
    public bool GetInMenu()
    {
        return inMenu;
    }
    public void SetInMenu(bool _inMenu)
    {
        inMenu = _inMenu;
    }
    public void DestroyBlocus()
    {
        Destroy (blocusZone1);
    }
    public PlayerStats GetPlayer()
    {
        return player;
    }
    public FollowSubtitles GetSubTitles()
    {
        return subTitles;
    }
    
}
