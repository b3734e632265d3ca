/*
 * Each frame the object moves to its parent's position raised by its starting local y. It stays
 * level, turning only with the parent's yaw.
 */
using UnityEngine;

public class PivotSlot : MonoBehaviour
{

    private float tempY;

    #region MonoBehaviour

    void Start()
    {
        tempY = transform.localPosition.y;
    }

    void Update()
    {
        transform.position = new Vector3(transform.parent.position.x, transform.parent.position.y + tempY, transform.parent.position.z);
        transform.localRotation =  Quaternion.Euler(Vector3.zero);
        transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
    }

    #endregion

}
