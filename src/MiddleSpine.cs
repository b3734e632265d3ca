/*
 * Plays a leg hit trigger on the parent Animator when a listed spine part is hit, choosing front
 * or back from the part. Unlike the limb scripts it leaves isDamaged set, so the flag stays until
 * the weapon leaves the trigger. The entity stays Damaged for that time.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiddleSpine : MonoBehaviour
{
    public BodyPart[] bodyParts;

    List<GameObject> dmgObject = new List<GameObject>();

    Animator anim;


    void Start()
    {
        anim = GetComponentInParent<Animator>();

        if (anim == null)
        {
            Debug.Log("Animator couldn't be find ! ");
        }
    }


    void Update()
    {
        if (bodyParts != null)
            foreach (BodyPart b in bodyParts)
            {
                if (b.isDamaged)
                {
                    // dmgItem is set when a weapon leaves a part, so the check compares against
                    // the weapon that last exited. A value already in the list plays no further
                    // trigger while contact lasts.
                    if (!dmgObject.Contains(b.dmgItem))
                    {
                        dmgObject.Add(b.dmgItem);

                        if (Random.Range(0,1) == 0)
                        {
                            if (b.frontDamage)
                            {
                                anim.SetTrigger("LLegDamagedF");
                            }
                            else
                            {
                                anim.SetTrigger("LLegDamagedB");
                            }
                        }
                        else
                        {
                            if (b.frontDamage)
                            {
                                anim.SetTrigger("LLegDamagedF");
                            }
                            else
                            {
                                anim.SetTrigger("LLegDamagedB");
                            }
                        }
                        

                    }
                }
                else
                {
                    // The list is emptied only once no part reads damaged.
                    if (!System.Array.Exists(bodyParts, p => p.isDamaged))
                        dmgObject.Clear();
                }
            }
    }
}
