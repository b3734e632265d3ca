/*
 * Holds one resource kind and one ammo kind per object, both set in the Inspector and read back
 * through two getters. Each enum ends with None for objects that are not of that kind.
 */
using UnityEngine;

public class CollectableType : MonoBehaviour
{
    public enum TypeRessources
    {
        Metal,
        Bois,
        Clous,
        tissu,
        Scotch,
        Colle,
        Desinfectant,
        Verre,
        None
    }

    [SerializeField] private TypeRessources ressource = default;

    public enum TypeAmmo
    {
        Leger,
        Lourd,
        Spec,
        None
    }

    [SerializeField] private TypeAmmo ammo = default;

    public TypeRessources GetRessources()
    {
        return ressource;
    }
    public TypeAmmo GetAmmo()
    {
        return ammo;
    }
}
