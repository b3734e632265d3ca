/*
 * Melee weapon using MeleeWeapon's damage, wear and contact tracking unchanged.
 */
using UnityEngine;

public class PipeWeapon : MeleeWeapon
{
    
}
