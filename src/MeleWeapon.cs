/*
 * Melee weapon on WeaponScript that grips by WeaponOffset and is not fully grabbable. Each frame,
 * a catch parents it to HandOffset as kinematic, and a drop returns it to physics.
 */
using UnityEngine;

public class MeleWeapon : WeaponScript
{
    [SerializeField] private GameObject WeaponOffset;
    public override void ObjectStart()
    {
        base.ObjectStart();
        ISFullGrabbable = false;
        Offset = WeaponOffset;

    }

    public override void ObjectUpdate()
    {
        base.ObjectUpdate();
        if (IsCatch)
        {
            if (ISFullGrabbable)
            {
                StarFullGrabbable();


            }
            else
            {

                StarUnFullGrabbable();
            }
            RB.isKinematic = true;


            IsCatch = false;
        }

        if (Isdrop)
        {

            RB.isKinematic = false;
            transform.parent = null;
            HandOffset = null;
            HandOffsetRot = null;
            Isdrop = false;
        }
    }

   public void StarFullGrabbable()
    {

        transform.parent = HandOffset.transform;

    }


    public void StarUnFullGrabbable()
    {

        transform.parent = HandOffset.transform;
        transform.localPosition = Vector3.zero;
        // If Offset is a direct child, these inverses place it exactly on HandOffset. With no
        // rotation and Offset at (0, 0.2, 0), the weapon sits at (0, -0.2, 0).
        transform.localRotation = Quaternion.Inverse(Offset.gameObject.transform.localRotation);
        transform.localPosition = Quaternion.Inverse(Offset.gameObject.transform.localRotation) * -Offset.gameObject.transform.localPosition;

    }
}
