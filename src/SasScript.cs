using UnityEngine;

public class SasScript : MonoBehaviour
{

    [SerializeField]
    public bool isPaired;
    [SerializeField]
    public int indexPairSas;

    // Start is called before the first frame update
    void Start()
    {
        // Unpaired airlocks get index 0, which playerSas treats as no teleport.
        if (!isPaired)
        {
            indexPairSas = 0;
        }
    }
}
