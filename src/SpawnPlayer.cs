/*
 * Creates a player prefab for the detected headset. The debug prefab is used with no XR device,
 * the Oculus prefab when the model name contains "Rift", and the Vive prefab for any other model.
 * Each copy uses the position stored in its prefab.
 */
using UnityEngine;
using UnityEngine.XR;

public class SpawnPlayer : MonoBehaviour {
    [SerializeField]
    private GameObject oculusPrefab;
    [SerializeField]
    private GameObject vivePrefab;

    [SerializeField]
    private GameObject debugPrefab;

    void Start()
    {
        string deviceName = XRDevice.model != null ? XRDevice.model : string.Empty;
        string hmdUsed = (deviceName.IndexOf("Rift") >= 0) ? "ouculus_touch" : "htc_vive";
        if(XRDevice.isPresent == false)
        {
            Debug.Log("Il n y a pas de casque VR");
            Instantiate(debugPrefab);
            return;
        }

        if (hmdUsed == "htc_vive")
           Instantiate(vivePrefab);

        if (hmdUsed == "ouculus_touch")
           Instantiate(oculusPrefab);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
