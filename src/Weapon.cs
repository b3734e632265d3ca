/*
 * Hands out random weapon prefabs from two inspector lists, CAC and distant, using each entry only
 * once; SpawnCollectable relies on the null return to fall back.
 */
using System.Collections.Generic;
using UnityEngine;

public class Weapon : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> weaponsCacList = new List<GameObject>();
    [SerializeField]
    private List<GameObject> weaponsDistList = new List<GameObject>();

    public GameObject GetWeaponCac()
    {
        if (weaponsCacList.Count > 0)
        {
            int tmpNb = Random.Range(0, weaponsCacList.Count);
            GameObject temp = weaponsCacList[tmpNb];
            // Removing the drawn prefab means later calls never return it again; once the list is
            // empty the method returns null.
            weaponsCacList.Remove(weaponsCacList[tmpNb]);
            return temp;
        }

        return null;
    }

    public GameObject GetWeaponDist()
    {
        if (weaponsDistList.Count > 0)
        {
            int tmpNb = Random.Range(0, weaponsDistList.Count);
            GameObject temp = weaponsDistList[tmpNb];
            weaponsDistList.Remove(weaponsDistList[tmpNb]);
            return temp;
        }

        return null;
    }
}
