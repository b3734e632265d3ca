/*
 * Each frame reads the inventory's suit and mask flags, puts the suit material on both hands or
 * restores the normal one, and shows or hides the mask screen.
 */
using UnityEngine;

public class EquipSpecialManager : MonoBehaviour
{
    [SerializeField] private Material handNormal;
    [SerializeField] private Material handSuit;
    private Renderer[] handMeshs = new Renderer[2];
    private GameObject gazMask;
    // Start is called before the first frame update
    void Start()
    {
        handMeshs[0] = GameObject.Find("hands:Lhand").GetComponent<Renderer>();
        handMeshs[1] = GameObject.Find("hands:Rhand").GetComponent<Renderer>();

        // The reference is cached because GameObject.Find only finds active objects, and Update
        // may deactivate this one.
        gazMask = GameObject.Find("GazMaskScreen");
    }

    // Update is called once per frame
    void Update()
    {
        // An InventoryManager is searched for twice every frame and must be present in the scene.
        InsulatingSuitOn(FindObjectOfType<InventoryManager>().GetItemElec());
        gazMask.SetActive(FindObjectOfType<InventoryManager>().GetItemGaz());
    }
    public void InsulatingSuitOn(bool _b)
    {
        if(_b) 
        {
            handMeshs[0].material = handSuit;
            handMeshs[1].material = handSuit;
        }
        else
        {
            handMeshs[0].material = handNormal;
            handMeshs[1].material = handNormal;
        }
    }
}
