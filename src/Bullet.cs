/*
 * On collision the projectile makes its rigidbody kinematic and damages an Entity found on the hit
 * object, its children or its parents. It spawns a blood or impact effect that lasts half a second
 * and destroys itself 0.01 seconds later.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float damage;

    [SerializeField] private GameObject hitFX;
    [SerializeField] private GameObject hitBloodFX;

    
    private void OnCollisionEnter(Collision collision)
    {
        GetComponent<Rigidbody>().isKinematic = true;

        Entity enemy = collision.gameObject.GetComponentInChildren<Entity>();
        Entity enemyparent = collision.gameObject.GetComponentInParent<Entity>();

        // An Entity on the object or its children wins; the parents are used only when none is
        // found, and both cases get the blood effect.
        if (enemy)
        {
            ((IDamage)enemy).Damage(damage, false);
            Destroy(Instantiate(hitBloodFX, transform.position, transform.rotation), 0.5f);
        }
        else if(enemyparent)
        {
            ((IDamage)enemyparent).Damage(damage, false);
            Destroy(Instantiate(hitBloodFX, transform.position, transform.rotation), 0.5f);
        }
        else
        {
            Destroy(Instantiate(hitFX, transform.position, transform.rotation), 0.5f);
        }
        Destroy(gameObject, 0.01f);
    }
}
