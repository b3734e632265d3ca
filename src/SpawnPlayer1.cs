/*
 * Creates a player prefab for the detected headset. The debug prefab is used without an XR device,
 * the Oculus prefab when the model name contains "Rift", and the Vive prefab otherwise. The debug
 * and Oculus copies are placed at this object's position and rotation.
 */
using UnityEngine;
using UnityEngine.XR;

public class SpawnPlayer1 : MonoBehaviour {
    [SerializeField]
    private GameObject oculusPrefab;
    [SerializeField]
    private GameObject vivePrefab;

    [SerializeField]
    private GameObject debugPrefab;
    GameObject RightHand;
    GameObject  leftHand;
    void Start()
    {
        string deviceName = XRDevice.model != null ? XRDevice.model : string.Empty;
        string hmdUsed = (deviceName.IndexOf("Rift") >= 0) ? "ouculus_touch" : "htc_vive";
        if(XRDevice.isPresent == false)
        {
            Debug.Log("Il n y a pas de casque VR");
            Instantiate(debugPrefab, transform.position, transform.rotation);
            return;
        }

        if (hmdUsed == "htc_vive")
           Instantiate(vivePrefab);

        if (hmdUsed == "ouculus_touch")
        {
            Instantiate(oculusPrefab, transform.position, transform.rotation);
            // Find searches the whole active scene by name, including the new prefab's objects; a
            // field stays null when no object has that name.
            RightHand = GameObject.Find("RightHandAnchor");
            leftHand = GameObject.Find("LeftHandAnchor");
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
}
