/*
 * Points an arrow at the current goal. Each frame the cassette count from DataManager selects an
 * entry of objects, indexed by ObjectTargeted, and the arrow turns toward it on the horizontal
 * plane only. With zero cassettes, changeInState decides the goal; ChangeStateGrabed sets it to 1.
 * The objects array must be ordered to match the enum.
 */
using UnityEngine;

public class ScriptWatch : MonoBehaviour {
    public GameObject[] objects;
    public Transform arrowTransform;
    public int changeInState;

    private DataManager data;

    /// <summary>
    /// Values are used as array indices, so OBJECT_Key is objects[0] and OBJECT_Motel is
    /// objects[6].
    /// </summary>
    public enum ObjectTargeted
    {
        OBJECT_Key,
        OBJECT_Room,
        OBJECT_Laundry,
        OBJECT_Garage,
        OBJECT_Construction,
        OBJECT_Diner,
        OBJECT_Motel
    };

    private GameObject objectTarget;
  

    private Quaternion lastRotate;

    // Use this for initialization
    void Start () {
        data = FindObjectOfType<DataManager>();
        if (data == null)
        {
            Debug.Log("Data n'est pas présent ! ");
        }
    }
	
	// Update is called once per frame
	void Update () {
        switch (data.GetNumberCassettes())
        {
            case 0:
                // A changeInState other than 0 or 1 leaves the previous target in place.
                if (changeInState == 0)
                {
                    objectTarget = objects[(int)ObjectTargeted.OBJECT_Key];
                }
                else if (changeInState == 1)
                {
                    objectTarget = objects[(int)ObjectTargeted.OBJECT_Room];
                }
                break;
            case 1:
                objectTarget = objects[(int)ObjectTargeted.OBJECT_Laundry];
                break;
            case 2:
                objectTarget = objects[(int)ObjectTargeted.OBJECT_Garage];
                break;
            case 3:
                objectTarget = objects[(int)ObjectTargeted.OBJECT_Construction];
                break;
            case 4:
                objectTarget = objects[(int)ObjectTargeted.OBJECT_Diner];
                break;
            case 5:
                objectTarget = objects[(int)ObjectTargeted.OBJECT_Motel];
                // A count above 5 matches no case, so the last target is kept.
                break;
        }
        if (objectTarget != null)
        {
            arrowTransform.LookAt(objectTarget.transform);
            // Keeping only the local yaw stops the arrow tilting toward targets above or below it.
            arrowTransform.localEulerAngles = new Vector3(0, arrowTransform.localEulerAngles.y, 0);
        }
    }
}
