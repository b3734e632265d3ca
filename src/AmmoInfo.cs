/*
 * Shows ammunition counts on three UI texts every frame. The two stock totals are read by key from
 * the scene's InventoryManager, and the in-hand line comes from whatever the parent
 * FinalHandScript holds. Update needs both references that Start fetches.
 */
using UnityEngine;
using UnityEngine.UI;

public class AmmoInfo : MonoBehaviour {
    [SerializeField]
    private Text AmmoGun;
    [SerializeField]
    private Text AmmoSniper;
    [SerializeField]
    private Text AmmoInHand;

    FinalHandScript handRight; 

    private InventoryManager inventory;
    // Use this for initialization
    void Start () {
        // Looked up on a parent, so this component must sit under the hand object.
        handRight = GetComponentInParent<FinalHandScript>();
        Debug.LogError(handRight.m_controller);
        inventory = FindObjectOfType<InventoryManager>();
    }
	
	// Update is called once per frame
	void Update () {
        AmmoGun.text = inventory.StockAmmo()["9mm"].ToString();
        AmmoSniper.text = inventory.StockAmmo()["SniperBullet"].ToString();

        // Placeholder that stays when the hand is empty or its item lacks either component.
        AmmoInHand.text = "-  \n / \n  -";
        if (handRight.ItemInHand)
        {
            Ammo_Manager MagHand = handRight.ItemInHand.GetComponent<Ammo_Manager>();
            IdObject ID = handRight.ItemInHand.GetComponent<IdObject>();
            if(MagHand && ID)
            {
                // The second number is 7 when the item's ID is 23, and 1 for any other ID.
                AmmoInHand.text = MagHand.TotalBullet + "  \n / \n  " + ((ID.ID == 23) ? 7 : 1);

            }
        }
    }
}
