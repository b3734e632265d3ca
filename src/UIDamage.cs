using UnityEngine;
using UnityEngine.UI;

public class UIDamage : MonoBehaviour {

    Image img;
	// Use this for initialization
	void Start () {
        // Uses the first Image in children, which may be on this object itself.
        img = GetComponentInChildren<Image>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
