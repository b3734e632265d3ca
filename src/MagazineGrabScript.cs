/*
 * Grabbable magazine that caches its rigidbody and marks itself fully grabbable on start; its
 * update does nothing.
 */
using UnityEngine;





public class MagazineGrabScript : BaseGrabbable
{
    public ChamberMagScript MagazineChamber;
    public BoxCollider box1;
    public BoxCollider box2; 

    GameObject hand;



    public override void ObjectStart()
    {
        RB = GetComponent<Rigidbody>();
        ISFullGrabbable = true;

    }

    public override void ObjectUpdate()
    {
        
    }

}
