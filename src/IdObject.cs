/*
 * Tags an object with an item class and one subtype per class. GenerateID resets some subtypes
 * that do not fit the class and stores an integer ID, which FinalHandScript copies into
 * InputManager for the hand holding the object.
 */
using UnityEngine;

public class IdObject : MonoBehaviour
{
    /// <summary>
    /// The declaration order of ClassItem sets the ID. The other enums carry explicit numbers, each
    /// starting at NONE = 0.
    /// </summary>
    public enum ClassItem
    {
        NONE,
        COLLECTABLE,
        WEAPON,
        CRAFTOBJECT,
        INTERACTIBLE,
        SPECIAL
    }
    public enum TypeCollectable
    {
        NONE = 0,
        BOIS = 1, METAL= 2, CLOUS_VIS = 3, SCOTCH = 4, DESINFECTANT = 5, 
        TISSU = 6, COLLE = 7, VERRE = 8, CHARGEUR = 9, GUN_AMMO = 10, SNIPER_AMMO = 11, PAGE = 12 , OTHER = 13,
        DOOR = 14
    }
    public enum TypeWeapon
    {
        
        NONE = 0,
        AXE = 1,
        PIPE = 2,
        GUN = 3,
        SNIPER = 4,
        SNIPERSECOUND = 5,
        SHOTGUN = 6
    }
    public enum TypeCraftObject
    {
        NONE = 0,
        BANDAGE= 1,
        COUTEAU_DENT= 2,
        COUTEAU_POIGNEE= 3,
        HACHE_MANCHE = 4,
        LANCE_MANCHE = 5,
        MACHETTE_POIGNEE = 6,
        TUYAUX_COTETRANCHANT = 7,
        TORCHE_HARNAIS = 8,
        SNIPER_LUNETTE = 9,
        SNIPER_SILENCIEUX = 10,
        SNIPER_CUT = 11, 
        MITRAILLETTE_TORCHECANON = 12,
        MITRAILLETTE_SILENCIEUX = 13,
        PISTOLET_TORCHECANON = 14,
        PISTOLET_SILENCIEUX = 15,
        SHOTGUN_TORCHECANON = 16,
        SHOTGUN_CHOKE = 17
    }
    public enum TypeInteractible
    {
        NONE = 0,
        HANDLE = 1,
        MANIVELLE = 2,
        LEVIER = 3,
        FUSIBLE = 4
    }
    public enum TypeSpecial
    {
        NONE = 0,
        INSULATING_SUIT = 1,
        GAZ_MASK = 2,
        PILLS = 3
    }

    public ClassItem Class;
    public TypeCollectable typecollect;
    public TypeWeapon typeWeapon;
    public TypeCraftObject typeCraft;
    public TypeInteractible typeInteract;
    public TypeSpecial typeSpecial;

    public int ID;

    private string IDstring;
    private int CurrentNb;

    public void GenerateID()
    {

        // ID ends up as only the class number, from the enum order: 0 for NONE, 1 for COLLECTABLE,
        // 2 for WEAPON and so on.
        ID = 0;

        // Weapon, collectable and craft classes reset the other two of those three subtypes to
        // NONE, so a WEAPON loses typecollect and typeCraft. Interactible and special subtypes are
        // never reset, and the remaining classes keep every subtype.
        switch(Class)
        {
            case ClassItem.WEAPON:
                typecollect = TypeCollectable.NONE;
                typeCraft = TypeCraftObject.NONE;
                // For example, class CRAFTOBJECT gives CurrentNb 3, IDstring "3" and then ID 3.
                CurrentNb = (int)Class;
                IDstring = CurrentNb.ToString();
                break;
            case ClassItem.COLLECTABLE:
                typeWeapon = TypeWeapon.NONE;
                typeCraft = TypeCraftObject.NONE;
                CurrentNb = (int)Class;
                IDstring = CurrentNb.ToString();
                break;
            case ClassItem.CRAFTOBJECT:
                typecollect = TypeCollectable.NONE;
                typeWeapon = TypeWeapon.NONE;
                CurrentNb = (int)Class;
                IDstring = CurrentNb.ToString();
                break;
            default:
                CurrentNb = (int)Class;
                IDstring = CurrentNb.ToString();
                break;



        }
        // Parsing a string made from an int always succeeds and gives back the same number, which
        // replaces the zero set above.
        ID = int.Parse(IDstring);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
