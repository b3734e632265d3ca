using UnityEngine;

/// <summary>
/// Swaps in the highlight material while a masked collider is within range and the item is not
/// held.
/// </summary>
public class FeedBackCollect : MonoBehaviour
{
    public float distanceShow;
    public float height;

    public LayerMask mask;
    public Material effect;
    public MeshRenderer mesh;

    private GameObject player;
    private Vector3 pos;

    private Material actualMat;
    private Texture mainAlbedo;
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<CharacterController>().gameObject;

        // Keeps the original material and its texture so they can be brought back and fed to the
        // effect.
        actualMat = mesh.material;
        mainAlbedo = actualMat.mainTexture;
        // The item's own copy of the effect, so the albedo set on it stays with this item.
        effect = new Material(effect);
        pos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        var cols = Physics.OverlapSphere(transform.position, distanceShow, mask);
        if (cols.Length>0 && GetComponentInParent<IGrabbable>().IsInHand == false)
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
