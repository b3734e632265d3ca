using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds item counts per category keyed by display name; callers must use these exact strings, as
/// unknown names are ignored.
/// </summary>
public class InventoryManager : MonoBehaviour {

    // PREFAB USABLES AND SPECIAL ITEMS
    [SerializeField] private GameObject[] usables;
    [SerializeField] private GameObject[] specialEquip;

    // PREFAB TUTORIAL PAGES
    [SerializeField] private GameObject[] pagesTutorial;

    // OBJECT USED TO DETERMINE THE PLACE WHERE OBJECT WILL BE SPAWNED
    [SerializeField] private GameObject spawnUsables;

    // PLAYER INVENTORY
    private Dictionary<string, int> ammoList, ressourceList, accessoriesList, specialList, pagesList;

    // VARIABLES USED FOR ITEMS IN SNOW MOUNTAIN SCENE
    private bool itemElec, itemGaz, itemRadio;

    // CALL AT THE BEGINNING OF THE SCRIPT
	private void Start () {

        // NEW DICTIOANRY FOR EVERY ITEM CATEGORY
        ammoList = new Dictionary<string, int>();
        ressourceList = new Dictionary<string, int>();
        accessoriesList = new Dictionary<string, int>();
        specialList = new Dictionary<string, int>();
        pagesList = new Dictionary<string, int>();


        // INSTANTIATE EVERY ITEM (KEY) IN THE DIFFERENT INVENTORY DICTIONARY (VALUE). AMMO BEING FOR BULLET, RESSOURCES FOR BUILD IN SHELTER, ACCESSORIES OBJECTS FOR PUZZLE, SPECIAL FOR INSINSULATING SUIT, GAZ MASK ANS ANTI RAD X, AND PAGES TUTORIALS

        ammoList.Add("9mm", 0);
        ammoList.Add("SniperBullet", 0);

        ressourceList.Add("Metal", 0);
        ressourceList.Add("Wood", 0);
        ressourceList.Add("Nails", 0);
        ressourceList.Add("Clothes", 0);
        ressourceList.Add("Scotch", 0);
        ressourceList.Add("Glue", 0);
        ressourceList.Add("Disinfectant", 0);
        ressourceList.Add("Glass", 0);


        accessoriesList.Add("Silencer Gun", 0);
        accessoriesList.Add("Bayonet Sniper", 0);
        accessoriesList.Add("Silencer Sniper", 0);
        accessoriesList.Add("Scope Sniper", 0);
        accessoriesList.Add("Bandage", 0);
        accessoriesList.Add("Electric Fuse", 0);
        accessoriesList.Add("Lever", 0);
        accessoriesList.Add("Handle", 0);

        specialList.Add("Insulating Suit", 0);
        specialList.Add("Gaz Mask", 0);
        specialList.Add("Pills Anti-RadX", 0);

        // Every tutorial page starts with one copy so it can be taken out once.
        pagesList.Add("Controls Page", 1);
        pagesList.Add("Craft Page", 1);
        pagesList.Add("Diary Page", 1);
        pagesList.Add("Slot Page", 1);
        pagesList.Add("Watch Page", 1);


        itemElec = false;
        itemGaz = false;
        itemRadio = false;
    }
	
    // UPDATE CALL UNTIL END OF SCRIPT
	private void Update () {

        // TESTS FOR DEBUGS
        if (Input.GetKeyDown(KeyCode.Keypad0)) GetAccesories("Bandage", 1);
        if (Input.GetKeyDown(KeyCode.Keypad1)) GetAccesories("Silencer Gun", 1);
        if (Input.GetKeyDown(KeyCode.Keypad2)) GetAccesories("Silencer Sniper", 1);
        if (Input.GetKeyDown(KeyCode.Keypad3)) GetAccesories("Scope Sniper", 1);
        if (Input.GetKeyDown(KeyCode.Keypad4)) GetAccesories("Bayonet Sniper", 1);


    }


    // CALLED BY OTHER SCRIPTS (PURCHASE MENU, COLLECTABLE, OR CHARACTER CONTROLLER FOR PAGES TUTORIAL) TO ADD SPECIFIC ITEMS IN KEY'S DICTIONARY

    public void AddAmmo(string _ammoType, int _number)
    {
        if (_ammoType == "9mm" || _ammoType == "SniperBullet")
        {
            // Adds to the count without a lower or upper bound, so a negative number lowers it and
            // may go below zero.
            ammoList[_ammoType] = ammoList[_ammoType] + _number;
        }
    }

    public void AddRessource(string _ressourceType, int _number)
    {
        if (_ressourceType == "Metal" || _ressourceType == "Wood" || _ressourceType == "Nails" || _ressourceType == "Clothes" || _ressourceType == "Scotch" || _ressourceType == "Glue" || _ressourceType == "Disinfectant" || _ressourceType == "Glass")
        {
            ressourceList[_ressourceType] = ressourceList[_ressourceType] + _number;
        }
    }

    public void AddAccesories(string _accesoriesType, int _number)
    {
        if (_accesoriesType == "Silencer Gun" || _accesoriesType == "Bayonet Sniper" || _accesoriesType == "Silencer Sniper" || _accesoriesType == "Scope Sniper" || _accesoriesType == "Bandage" || _accesoriesType == "Electric Fuse" || _accesoriesType == "Lever" || _accesoriesType == "Handle")
        {
            accessoriesList[_accesoriesType] = accessoriesList[_accesoriesType] + _number;
        }
    }

    public void AddSpecial(string _specialType, int _number)
    {
        if (_specialType == "Insulating Suit" || _specialType == "Gaz Mask" || _specialType == "Pills Anti-RadX")
        {
            specialList[_specialType] = specialList[_specialType] + _number;
        }
    }

    public void AddPages(string _pageType, int _number)
    {
        // Pages accept any key already in the dictionary, unlike the other Add methods, which
        // check a fixed name list.
        if (pagesList.ContainsKey(_pageType))
        {
            pagesList[_pageType] = pagesList[_pageType] + _number;
        }
    }


    // CALLED BY OTHER SCRIPTS (COLLECTABLE) TO SET TRUE OR FALSE SPECIAL ITEMS USED FOR PUZZLE

    public void SetItemElec(bool _b)
    {
        itemElec = _b;
    }

    public void SetItemGaz(bool _b)
    {
        itemGaz = _b;
    }

    public void SetItemRadio(bool _b)
    {
        itemRadio = _b;
    }


    // CALLED BY OTHER SCRIPTS (PUZZLE CIRCUIT, PICK UP STAIRS, PASSWORD) TO CHECK IF PLAYER HAS THE SPECIAL ITEM TO SOLVE PUZZLE

    public bool GetItemElec()
    {
        return itemElec;
    }

    public bool GetItemGaz()
    {
        return itemGaz;
    }

    public bool GetItemRadio()
    {
        return itemRadio;
    }


    // CALLED BY SCRIPTS TO SUPPRESS SPECIFIC ITEM FROM DICTIONARY AND INITIALIZE VALUES FOR USABLES AND EQUIPMENTS

    // INT BECAUSE CALLED BY GUN TO KNOW THE QUANTITY OF STOCKED BULLETS TO DELETE
    public int GetAmmo(string _ammoType, int _number)
    {
        // CONDITION TO WORK ONLY WITH 9MM AND SNIPERBULLET DICTIONARY
        if (_ammoType == "9mm" || _ammoType == "SniperBullet")
        {
            // NO SUPPRESSION OF ELEMENT IF HE DOESN'T CONTAINS THE TYPE OF AMMO OR IF HE IS EQUAL TO ZERO (SAME)
            if (!ammoList.ContainsKey(_ammoType) || ammoList[_ammoType] == 0)
            {
                return 0;
            }

            // IF EQUAL AND SUPERIOR TO ZERO, WE SUPPRESS THE ELEMENT FROM THE DICTONARY
            if (ammoList[_ammoType] - _number >= 0)
            {
                ammoList[_ammoType] = ammoList[_ammoType] - _number;
                return _number;
            }

            // ELSE WE SET THE DICTIONARY TO 0
            else
            {
                int number = ammoList[_ammoType];
                ammoList[_ammoType] = 0;
                return number;
            }
        }

        // ANY OTHER AMMO TYPE GIVES 0
        return 0;
    }



    public int GetAccesories(string _accesoriesType, int _number)
    {

        if (_accesoriesType == "Silencer Gun" || _accesoriesType == "Bayonet Sniper" || _accesoriesType == "Silencer Sniper" || _accesoriesType == "Scope Sniper" || _accesoriesType == "Bandage" || _accesoriesType == "Electric Fuse" || _accesoriesType == "Lever" || _accesoriesType == "Handle")
        {
            if (!accessoriesList.ContainsKey(_accesoriesType) || accessoriesList[_accesoriesType] == 0)
            {
                return 0;
            }

            if (accessoriesList[_accesoriesType] - _number >= 0)
            {
                // SUPPRESSION OF ONE ELEMENT FROM THE DICTIONARY, OR HE SEND US THE CONDITION OF VICTORY OF ONE PUZZLE SOLVED TO TAKE BACK TRIGGER ELEMENT FOR PUZZLE
                accessoriesList[_accesoriesType] = accessoriesList[_accesoriesType] - _number;

                // Taking an item out also spawns its prefab at spawnUsables, held kinematic; the
                // array order in usables must follow the case indices below, and each prefab needs
                // a Rigidbody.
                if (spawnUsables != null)
                {
                    GameObject temp = null;
                    switch (_accesoriesType)
                    {
                        case "Bandage":
                            temp = Instantiate(usables[0], spawnUsables.transform.position, spawnUsables.transform.rotation);
                            break;
                        case "Scope Sniper":
                            temp = Instantiate(usables[1], spawnUsables.transform.position, spawnUsables.transform.rotation);
                            break;
                        case "Silencer Sniper":
                            temp = Instantiate(usables[2], spawnUsables.transform.position, spawnUsables.transform.rotation);
                            break;
                        case "Bayonet Sniper":
                            temp = Instantiate(usables[3], spawnUsables.transform.position, spawnUsables.transform.rotation);
                            break;
                        case "Silencer Gun":
                            temp = Instantiate(usables[4], spawnUsables.transform.position, spawnUsables.transform.rotation);
                            break;
                        case "Electric Fuse":
                            temp = Instantiate(usables[5], spawnUsables.transform.position, spawnUsables.transform.rotation);
                            break;
                        case "Lever":
                            temp = Instantiate(usables[6], spawnUsables.transform.position, spawnUsables.transform.rotation);
                            break;
                        case "Handle":
                            temp = Instantiate(usables[7], spawnUsables.transform.position, spawnUsables.transform.rotation);
                            break;
                    }
                    temp.GetComponent<Rigidbody>().isKinematic = true;
                    temp.AddComponent<TempUpdateCollectable>();
                }
                
                return _number;
            }

            else
            {

                int number = accessoriesList[_accesoriesType];
                accessoriesList[_accesoriesType] = 0;
                return number;
            }

        }

        else
        {
            return 0;
        }
    }






    public int GetSpecial(string _specialType, int _number)
    {
        // SAME CONDITION AS ACCESSORIES : WE DELETE ITEM FROM THE DICTIONARY OR DENY IT
        if (_specialType == "Insulating Suit" || _specialType == "Gaz Mask" || _specialType == "Pills Anti-RadX")
        {
            if (!specialList.ContainsKey(_specialType) || specialList[_specialType] == 0)
            {
                return 0;
            }

            if (specialList[_specialType] - _number >= 0)
            {
                specialList[_specialType] = specialList[_specialType] - _number;

                // specialEquip index 0 to 2 must match suit, mask and pills in that order.
                if (spawnUsables != null)
                {
                    GameObject temp = null;
                    switch (_specialType)
                    {
                        case "Insulating Suit":
                            temp = Instantiate(specialEquip[0], spawnUsables.transform.position, spawnUsables.transform.rotation);
                            break;
                        case "Gaz Mask":
                            temp = Instantiate(specialEquip[1], spawnUsables.transform.position, spawnUsables.transform.rotation);
                            break;
                        case "Pills Anti-RadX":
                            temp = Instantiate(specialEquip[2], spawnUsables.transform.position, spawnUsables.transform.rotation);
                            break;
                    }
                    temp.GetComponent<Rigidbody>().isKinematic = true;
                    temp.AddComponent<TempUpdateCollectable>();
                }

                return _number;
            }

            else
            {
                int number = specialList[_specialType];
                specialList[_specialType] = 0;
                return number;
            }
        }

        else
        {
            return 0;
        }
    }





    // EXACTLY LIKE "GETSOMETHINGS", WE SENT A RESULT TO CORRESPOND AT THE PAGE TUTORIAL, TO SHOW THE CORRESPONDING PAGE

    public int GetPage(string _pageType, int _number)
    {
        if (_pageType == "Controls Page" || _pageType == "Craft Page" || _pageType == "Diary Page" || _pageType == "Slot Page" || _pageType == "Watch Page")
        {
            if (!pagesList.ContainsKey(_pageType) || pagesList[_pageType] == 0)
            {
                return 0;
            }

            if (pagesList[_pageType] - _number >= 0)
            {
                pagesList[_pageType] = pagesList[_pageType] - _number;

                // pagesTutorial index 0 to 4 must match the five page names in the order below.
                if (spawnUsables != null)
                {
                    GameObject temp = null;
                    switch (_pageType)
                    {
                        case "Controls Page":
                            temp = Instantiate(pagesTutorial[0], spawnUsables.transform.position, spawnUsables.transform.rotation);
                            break;
                        case "Craft Page":
                            temp = Instantiate(pagesTutorial[1], spawnUsables.transform.position, spawnUsables.transform.rotation);
                            break;
                        case "Diary Page":
                            temp = Instantiate(pagesTutorial[2], spawnUsables.transform.position, spawnUsables.transform.rotation);
                            break;
                        case "Slot Page":
                            temp = Instantiate(pagesTutorial[3], spawnUsables.transform.position, spawnUsables.transform.rotation);
                            break;
                        case "Watch Page":
                            temp = Instantiate(pagesTutorial[4], spawnUsables.transform.position, spawnUsables.transform.rotation);
                            break;
                    }
                    temp.GetComponent<Rigidbody>().isKinematic = true;
                    temp.AddComponent<TempUpdateCollectable>();
                }

                return _number;
            }

            else
            {

                int number = pagesList[_pageType];
                pagesList[_pageType] = 0;
                return number;
            }

        }

        else
        {
            return 0;
        }
    }








    // SAME AS OTHER "GETSOMETHINGS", CALLED BY PURCHASE TO DELETE RESULT + COST OF THE ITEM WHEN BUY
    public int GetRessource(string _ressourceType, int _number)
    {
        if (_ressourceType == "Metal" || _ressourceType == "Wood" || _ressourceType == "Nails" || _ressourceType == "Clothes" || _ressourceType == "Scotch" || _ressourceType == "Glue" || _ressourceType == "Disinfectant" || _ressourceType == "Glass")
        {
            if (!ressourceList.ContainsKey(_ressourceType) || ressourceList[_ressourceType] == 0)
            {
                return 0;
            }

            if (ressourceList[_ressourceType] - _number >= 0)
            {
                ressourceList[_ressourceType] = ressourceList[_ressourceType] - _number;
                return _number;
            }

            else
            {
                int number = ressourceList[_ressourceType];
                ressourceList[_ressourceType] = 0;
                return number;
            }

        }

        else
        {
            return 0;
        }
    }







    // SEND THE DICTIONARY STOCK FOR THE INVENTORY PANEL DISPLAY
    public Dictionary<string, int> StockAmmo()
    {
        return ammoList;
    }

    public Dictionary<string, int> StockRessources()
    {
        return ressourceList;
    }

    public Dictionary<string, int> Stockaccessories()
    {
        return accessoriesList;
    }

    public Dictionary<string, int> StockSpecial()
    {
        return specialList;
    }
}
