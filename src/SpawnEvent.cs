/*
 * Sets how many electric, gas and radio events apply from the cassette count stored in
 * DataManager, unlocking one more kind per cassette in the order electric, gas, radio.
 */
using UnityEngine;
using UnityEngine.UI;


public class SpawnEvent : MonoBehaviour
{
    [SerializeField]
    private int numberElec;
    [SerializeField]
    private int numberGaz;
    [SerializeField]
    private int numberRadio;

    private DataManager dataManager;

    [SerializeField]
    private SpawnSuitPart spawnSuitPart;
    [SerializeField]
    private SpawnCassette spawnCassette;

    public void Init()
    {
        dataManager = FindObjectOfType<DataManager>();

        // The count stays 0 when no DataManager exists, which turns all three kinds off.
        int number = 0;

        if (dataManager != null)
            number = dataManager.GetNumberCassettes();
        // Example: 2 cassettes gives electric 1, gas 1, radio 0. Counts outside 0 to 3 match no
        // branch and leave the fields as they were.
        if (number == 0)
        {
            numberElec = 0;
            numberGaz = 0;
            numberRadio = 0;
        }
        else if (number == 1)
        {
            numberElec = 1;
            numberGaz = 0;
            numberRadio = 0;
        }
        else if (number == 2)
        {
            numberElec = 1;
            numberGaz = 1;
            numberRadio = 0;
        }
        else if (number == 3)
        {
            numberElec = 1;
            numberGaz = 1;
            numberRadio = 1;
        }
    }
}
