/*
 * Keeps references to the two custom hands and the two hand anchors, looked up by name once in
 * Start, behind a lazily created singleton accessor.
 */
using UnityEngine;

public class RefManager : MonoBehaviour {

    private static RefManager instance;
    public GameObject LeftHandRef;
    public GameObject RightHandRef;
    public GameObject AnchorLeftHandRef;
    public GameObject AnchorRightHandRef;

    public static RefManager Instance
    {
        get
        {
            // When no instance is stored yet, a new persistent object is built. It does not search
            // the scene for an existing one.
            if (instance == null)
            {
                GameObject go = new GameObject("Singleton " + typeof(RefManager).Name);
                instance = go.AddComponent<RefManager>();
                DontDestroyOnLoad(go);
            }
            return instance;
        }
    }

    // Use this for initialization
    void Start () {
        LeftHandRef = GameObject.Find("CustomHandLeft");
        RightHandRef = GameObject.Find("CustomHandRight");
        AnchorLeftHandRef = GameObject.Find("LeftHandAnchor");
        AnchorRightHandRef = GameObject.Find("RightHandAnchor");
    }
}
