/*
 * Inspector flags naming which of four vehicle decorations a spawn point allows;
 * SpawnDecorations.Init reads all four and picks randomly among those that are set.
 */
using UnityEngine;

public class MapSpawnsDecorations : MonoBehaviour
{
    [SerializeField]
    private bool pickUp;
    [SerializeField]
    private bool ford;
    [SerializeField]
    private bool fordDecapotable;
    [SerializeField]
    private bool ambulance;

    public bool GetIsPickUp()
    {
        return pickUp;
    }

    public bool GetIsFord()
    {
        return ford;
    }

    public bool GetIsFordDecapotable()
    {
        return fordDecapotable;
    }

    public bool GetIsAmbulance()
    {
        return ambulance;
    }
}
