/*
 * Grabbable sniper round whose ObjectUpdate consumes the one-shot IsCatch and Isdrop flags each
 * frame. A catch detaches the round and makes it kinematic. A drop lets it fall, or leaves it
 * seated with box1 off when a chamber holds it.
 */
using UnityEngine;

public class BulletSniperScript : BaseGrabbable
{
    public ChamberBulletSniper MagazineChamber;
    public BoxCollider box1;

    GameObject hand;

    public override void ObjectStart()
    {
        RB = GetComponent<Rigidbody>();
        ISFullGrabbable = true;

    }

    public override void ObjectUpdate()
    {

        if (IsCatch)
        {

            transform.parent = null;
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

            // ChamberBulletSniper sets MagazineChamber when the round enters its trigger and
            // clears it on exit.
            if (MagazineChamber == null)
            {
                transform.parent = null;
                RB.isKinematic = false;
                HandOffset = null;
                HandOffsetRot = null;
                Isdrop = false;

            }
            else if (MagazineChamber != null)
            {
                HandOffset = null;
                HandOffsetRot = null;
                box1.enabled = false;
                Isdrop = false;

            }
        }

    }
}
