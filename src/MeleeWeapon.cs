/*
 * Damages Entity objects hit through collisions or triggers, scaled by a wear level and an upgrade
 * flag. Each Entity found above the hit collider is damaged once and kept in entities. It stays
 * there until it leaves contact or the weapon is no longer held, which stops repeat hits in one
 * contact. Wear, repair and upgrade only change the two fields that DoDamage reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeleeWeapon : MonoBehaviour
{
    #region Variables globales

    [SerializeField] protected float numberMaxDamage;

    /// <summary>
    /// None to Useless are 0 to 3; MaxLevelWear, 4, serves only as the divisor in DoDamage.
    /// </summary>
    protected enum LevelWear
    {
        None,
        Partially,
        Very,
        Useless,
        MaxLevelWear
    }

    protected LevelWear levelWear = LevelWear.None;

    protected bool isUpgrade = false;
    protected IGrabbable grabbable = null;

    protected Entity currentEntityCollision = null;

    [SerializeField] private GameObject hitBloodFX;
    [SerializeField] private GameObject instanceBlood;

    protected List<Entity> entities = new List<Entity>();

    #endregion

    protected void Start()
    {
        grabbable = GetComponent<IGrabbable>();
    }

    private void Update()
    {
        // Releasing the weapon forgets every entity, so the first contact after regrabbing damages
        // again. This throws if Start found no IGrabbable.
        if (entities.Count > 0 && !grabbable.IsInHand)
            entities.Clear();
    }

    #region Fonctions Public

    /// <summary>
    /// An upgraded hit deals 1.5 times numberMaxDamage whatever the wear; otherwise each wear level
    /// removes a quarter. With 20: None 20, Partially 15, Very 10, Useless 5, upgraded 30.
    /// </summary>
    public void DoDamage(Entity _target)
    {
        ((IDamage)_target).Damage(numberMaxDamage + ((isUpgrade) ? numberMaxDamage * 0.5f: -(numberMaxDamage* (((int)levelWear/(float)LevelWear.MaxLevelWear)))), false);
    }

    /// <summary>
    /// Wear first spends the upgrade; only an unupgraded weapon gains a level, stopping at Useless.
    /// </summary>
    public void WearWeapon()
    {
        if (isUpgrade)
            isUpgrade = false;

        else if (levelWear != LevelWear.Useless)
            levelWear = levelWear + 1;

    }

    /// <summary>
    /// Repair lowers wear one level, does nothing at None, and leaves the upgrade alone.
    /// </summary>
    public void RepairWeapon()
    {
        if (levelWear != LevelWear.None)
            levelWear = levelWear - 1;
    }

    public void UpgradeWeapon()
    {
        if (!isUpgrade)
            isUpgrade = true;
    }

    #endregion

    public void OnCollisionEnter(Collision collision)
    {
        currentEntityCollision = collision.gameObject.GetComponentInParent<Entity>();

        if (currentEntityCollision && !entities.Contains(currentEntityCollision))
        {
            entities.Add(currentEntityCollision);
            DoDamage(currentEntityCollision);

            Destroy(Instantiate(hitBloodFX, instanceBlood.transform.position , instanceBlood.transform.rotation), 0.5f);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        currentEntityCollision = other.gameObject.GetComponentInParent<Entity>();

        if (currentEntityCollision && !entities.Contains(currentEntityCollision))
        {
            entities.Add(currentEntityCollision);
            DoDamage(currentEntityCollision);

            Destroy(Instantiate(hitBloodFX, instanceBlood.transform.position, instanceBlood.transform.rotation), 0.5f);
        }
    }

    /// <summary>
    /// Removing the entity lets its next contact deal damage again.
    /// </summary>
    public void OnCollisionExit(Collision collision)
    {
        currentEntityCollision = collision.gameObject.GetComponentInParent<Entity>();

        if (currentEntityCollision && entities.Contains(currentEntityCollision))
            entities.Remove(currentEntityCollision);
    }

    private void OnTriggerExit(Collider other)
    {
        currentEntityCollision = other.gameObject.GetComponentInParent<Entity>();

        if (currentEntityCollision && entities.Contains(currentEntityCollision))
            entities.Remove(currentEntityCollision);
    }
}
