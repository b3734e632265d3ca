/*
 * Fills each child spawn point with one random collectable chosen from the kinds its
 * MapSpawnsCollectable flags allow. Each allowed kind gets a distinct code (1, 2, 4, 8, 16) in a
 * slot array, a nonzero slot is drawn at random, and the code selects which scene provider (Ammo,
 * Weapon, Resource, Comsumable) hands back a prefab. Weapon draws shrink the Weapon lists, so
 * later spawns fall back to the other weapon kind and then to ammo. ResetSpawn clears the spawn
 * points and reruns Init.
 */
using UnityEngine;

public class SpawnCollectable : MonoBehaviour
{
    /// <summary>
    /// Prefab chosen for the current spawn point; reset to null per child so a spot with nothing
    /// chosen instantiates nothing.
    /// </summary>
    private GameObject objectInstance;
    [SerializeField]
    private int nbIndex;

    /// <summary>
    /// Every child must carry MapSpawnsCollectable. With nbIndex 0 nothing happens at all.
    /// </summary>
    public void Init()
    {
        if (nbIndex != 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                objectInstance = null;
                // Slot a holds the code of an allowed kind, or 0 when that kind is off.
                int[] objectIndex = new int[nbIndex];
                for (int a = 0; a < nbIndex; a++)
                {
                    objectIndex[a] = 0;
                }

                GameObject currentSpawner = transform.GetChild(i).gameObject;
                MapSpawnsCollectable mapSpawnsCollectableScript = currentSpawner.GetComponent<MapSpawnsCollectable>();
                bool isAmmo = mapSpawnsCollectableScript.GetIsAmmo();
                bool isDitantWeapon = mapSpawnsCollectableScript.GetIsDistantWeapon();
                bool isCACWeapon = mapSpawnsCollectableScript.GetIsCACWeapon();
                bool isResources = mapSpawnsCollectableScript.GetIsResources();
                bool isConsomable = mapSpawnsCollectableScript.GetIsComsumable();

                // When both weapon flags are set, a coin flip (Random.Range(0, 2) gives 0 or 1)
                // keeps exactly one of them.
                if (isCACWeapon)
                {
                    if (isDitantWeapon)
                    {
                        if (Random.Range(0, 2) == 0)
                        {
                            isCACWeapon = false;
                        }
                        else
                        {
                            isDitantWeapon = false;
                        }
                    }
                }

                // Slots 0 to 4 are written directly, so nbIndex must reach index 4 whenever the
                // consumable flag can be set, and beyond 3 or 2 for the resource and CAC flags.
                if (isAmmo)
                {
                    objectIndex[0] = 1;
                }

                if (isDitantWeapon)
                {
                    objectIndex[1] = 2;
                }

                if (isCACWeapon)
                {
                    objectIndex[2] = 4;
                }

                if (isResources)
                {
                    objectIndex[3] = 8;
                }

                if(isConsomable)
                {
                    objectIndex[4] = 16;
                }

                // The scan looks for any allowed kind; setting a to nbIndex ends the loop at the
                // first hit.
                bool check = false;

                for (int a = 0; a < nbIndex; a++)
                {
                    if (objectIndex[a] != 0)
                    {
                        check = true;
                        a = nbIndex;
                    }
                }

                if (check)
                {
                    // Draws repeat until a nonzero slot comes up, which is guaranteed to exist
                    // because check is true. Example: ammo and resources allowed with nbIndex 5
                    // gives slots [1,0,0,8,0]; draws repeat until 0 or 3, each equally likely.
                    int randomSlot = UnityEngine.Random.Range(0, nbIndex);
                    if (objectIndex[randomSlot] == 0)
                    {
                        while (objectIndex[randomSlot] == 0)
                        {
                            randomSlot = UnityEngine.Random.Range(0, nbIndex);
                        }
                    }


                    // A spawn point that already holds a child gets no new choice here, and that
                    // child is removed below, so the spot ends up empty.
                    if (transform.GetChild(i).childCount == 0)
                    {
                        if (objectIndex[randomSlot] == 1)
                        {
                            objectInstance = FindObjectOfType<Ammo>().GetAmmo();
                        }
                        else if (objectIndex[randomSlot] == 2)
                        {
                            // Distant slot: tries a distant weapon, then a CAC weapon, then ammo
                            // once both weapon lists are used up.
                            GameObject tmpWeaponCacOfNot = FindObjectOfType<Weapon>().GetWeaponDist();

                            if (tmpWeaponCacOfNot != null)
                            {
                                objectInstance = tmpWeaponCacOfNot;
                            }
                            else
                            {
                                tmpWeaponCacOfNot = FindObjectOfType<Weapon>().GetWeaponCac();
                                if (tmpWeaponCacOfNot != null)
                                {
                                    objectInstance = tmpWeaponCacOfNot;
                                }
                                else
                                {
                                    objectInstance = FindObjectOfType<Ammo>().GetAmmo();
                                }
                            }
                        }
                        else if (objectIndex[randomSlot] == 4)
                        {
                            // CAC slot: the same fallback chain with the weapon order swapped.
                            GameObject tmpWeaponCacOfNot = FindObjectOfType<Weapon>().GetWeaponCac();

                            if (tmpWeaponCacOfNot != null)
                            {
                                objectInstance = tmpWeaponCacOfNot;
                            }
                            else
                            {
                                tmpWeaponCacOfNot = FindObjectOfType<Weapon>().GetWeaponDist();
                                if (tmpWeaponCacOfNot != null)
                                {
                                    objectInstance = tmpWeaponCacOfNot;
                                }
                                else
                                {
                                    objectInstance = FindObjectOfType<Ammo>().GetAmmo();
                                }
                            }
                        }
                        else if (objectIndex[randomSlot] == 8)
                        {
                            // The spawn point's own resource index picks which resource the
                            // Resource provider returns.
                            objectInstance = FindObjectOfType<Resource>().GetResource(mapSpawnsCollectableScript.GetIndexRessources());
                        }
                        else if(objectIndex[randomSlot] == 16)
                        {
                            objectInstance = FindObjectOfType<Comsumable>().GetComsumable();
                        }
                    }
                }
                
                // Detaching first makes the spawn point empty at once, since Destroy only takes
                // effect at the end of the frame.
                if (transform.GetChild(i).childCount > 0)
                {
                    GameObject tmpGO = transform.GetChild(i).GetChild(0).gameObject;
                    transform.GetChild(i).DetachChildren();
                    Destroy(tmpGO);
                }

                if(objectInstance != null)
                {
                    // The prefab is instantiated as a child of the spawn point, which is what
                    // marks that spot as filled.
                    Instantiate(objectInstance, currentSpawner.transform);
                }


                for (int a = 0; a < nbIndex; a++)
                {
                    objectIndex[a] = 0;
                }
            }
        }
    }

    /// <summary>
    /// Empties every spawn point, then calls Init again; weapons handed out earlier stay removed
    /// from the Weapon lists.
    /// </summary>
    public void ResetSpawn()
    {

        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).childCount > 0)
            {
                // When the held object is tagged Weapon, the weapon is detached and left in the
                // scene while the spawn point itself is unparented and destroyed, so later Init
                // calls no longer see that spot.
                if (transform.GetChild(i).GetChild(0).tag == "Weapon")
                {
                    transform.GetChild(i).DetachChildren();
                    GameObject tmpGO = transform.GetChild(i).gameObject;
                    transform.GetChild(i).transform.parent = null;
                    Destroy(tmpGO);
                    // Unparenting shifts the remaining children down by one, so i is stepped back
                    // to revisit the same index.
                    i--;
                }
                else
                {
                    // Any other held object is detached and destroyed, keeping the spawn point for
                    // the next Init.
                    GameObject tmpGO = transform.GetChild(i).GetChild(0).gameObject;
                    transform.GetChild(i).DetachChildren();
                    Destroy(tmpGO);
                }
            }
        }
        objectInstance = null;

        Init();
    }
}
