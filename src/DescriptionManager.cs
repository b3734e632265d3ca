/*
 * Holds the camera object that description labels face and measure distance to.
 */
using UnityEngine;

public class DescriptionManager : MonoBehaviour{
	[SerializeField]
	public GameObject descriptionCamVR;
}
