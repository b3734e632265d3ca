/*
 * Turns body-part hits into left-arm hit reactions on the parent Animator, choosing the front or
 * back trigger. A weapon already in dmgObject does not retrigger.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeftArm : MonoBehaviour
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
                    // isDamaged is cleared at once, so on the next frame this part takes the else
                    // branch and empties the list. Any undamaged part in bodyParts empties it too.
                    if (!dmgObject.Contains(b.dmgItem))
                    {
                        dmgObject.Add(b.dmgItem);
                        b.isDamaged = false;
                        if (b.frontDamage)
                        {
                            anim.SetTrigger("LArmDamagedF");

                        }
                        else
                        {
                            anim.SetTrigger("LArmDamagedB");
                        }
                    }

                }
                else
                {
                    dmgObject.Clear();
                }

            }
    }
}
