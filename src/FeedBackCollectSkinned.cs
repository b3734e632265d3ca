using UnityEngine;

/// <summary>
/// Skinned mesh version of the highlight, which also skips items that sit under a weapon slot.
/// </summary>
public class FeedBackCollectSkinned : MonoBehaviour
{
    public float distanceShow;
    public float height;

    public LayerMask mask;
    public Material effect;
    public SkinnedMeshRenderer mesh;

    private GameObject player;
    private Vector3 pos;

    //Saved original material
    private Material actualMat;
    private Texture mainAlbedo;
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<CharacterController>().gameObject;

        actualMat = mesh.material;
        mainAlbedo = actualMat.mainTexture;
        // The item's own copy of the effect, so the albedo set on it stays with this item.
        effect = new Material(effect);


        pos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        //Es ce dans ma vision
        var cols = Physics.OverlapSphere(transform.position, distanceShow, mask);

        // The effect is hidden while held, while slotted, or while nothing on the mask is in
        // range.
        if (!GetComponentInParent<BaseGrabbable>().IsInHand && cols.Length > 0 && !GetComponentInParent<SlotWeapon>())
        {
            DisplayEffectOnItem(true);
        }
        else
        {
            DisplayEffectOnItem(false);
        }
    }
    public void DisplayIconResource(bool _display)
    {

    }

    public void DisplayEffectOnItem(bool _display)
    {
        if (_display)
        {
            mesh.material = effect;
            // The effect shader gets the item's own albedo, so the highlight keeps the item's
            // look.
            effect.SetTexture("Texture2D_759E3FD0", mainAlbedo);
        }
        else
        {
            mesh.material = actualMat;
        }
    }
}
