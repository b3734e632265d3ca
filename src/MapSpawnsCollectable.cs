/*
 * Holds per-spawn-point inspector flags for which collectable kinds may appear there, plus a
 * resource index; SpawnCollectable.Init reads every getter to pick what to instantiate.
 */
using UnityEngine;

public class MapSpawnsCollectable : MonoBehaviour
{
    [SerializeField]
    private bool isAmmo;
    [SerializeField]
    private bool[] isWeapon;
    [SerializeField]
    private bool isResources;
    [SerializeField]
    private int IndexRessources;
    [SerializeField]
    private bool isComsumable;

    public bool GetIsAmmo()
    {
        return isAmmo;
    }

    public bool GetIsDistantWeapon()
    {
        // Slot 0 of isWeapon is the distant-weapon flag and slot 1 the CAC flag; the length checks
        // return false for shorter arrays instead of throwing.
        if (isWeapon.Length >= 1 && isWeapon[0])
            return true;
        else
            return false;
    }

    public bool GetIsCACWeapon()
    {
        if (isWeapon.Length >= 2 && isWeapon[1])
            return true;
        else
            return false;
    }

    public bool GetIsResources()
    {
        return isResources;
    }

    public int GetIndexRessources()
    {
        return IndexRessources;
    }

    public bool GetIsComsumable()
    {
        return isComsumable;
    }
}
