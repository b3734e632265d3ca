/*
 * Flags a body collider while an object tagged "Weapon" overlaps it. It records which side the hit
 * came from and, on exit, which weapon it was; limb scripts and the entity base read these flags.
 */
using UnityEngine;

public class BodyPart : MonoBehaviour
{
    public float dmg;
    public bool isDamaged;
    public bool frontDamage;

    public GameObject dmgItem;

    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Weapon")
        {
            isDamaged = true;

            // Only world z is compared. A weapon at equal or greater z than this part counts as a
            // front hit, whichever way the body faces.
            if ((other.transform.position - this.transform.position).z >= 0)
                frontDamage = true;
            else
                frontDamage = false;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "Weapon")
        {
            isDamaged = false;
            // The weapon is stored when it leaves, so during a contact dmgItem still holds the
            // weapon from the previous exit.
            dmgItem = other.gameObject;
        }
    }

}
