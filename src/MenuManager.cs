using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {

    private DataManager dataManager;

    // Use this for initialization
    void Start ()
    {
        // dataManager stays null when no DataManager is in the scene.
        if(FindObjectOfType<DataManager>() != null)
        {
            dataManager = FindObjectOfType<DataManager>();
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
