/*
 * Stores six fixed voice-record texts, filled once in Start, and returns one by index so other
 * scripts can show the matching record. Callers should ask only after Start has run.
 */
using UnityEngine;

public class RecordsManager : MonoBehaviour {

    // LIST OF ALL RECORD
    private string[] recordsText = new string[6];

	// Use this for initialization
	void Start () {

        #region 6 VOCAL TEXT
        // Slots 0 to 5 hold the records in the order they are meant to be heard. GetRecordsText
        // relies on exactly these six slots.
        recordsText[0] =  "Listen, I know it can be hard to understand for the moment, but you need to trust me. If you want to survive you’ll need to follow my lead, it s really important ! Use the knife that I left you to defend you and quickly join my private shelter, you can find it downstairs in the laundry.";
        recordsText[1] = "You must have seen this horrible things outside, right ? I called that a “ghoul”, there are all kinds so be careful. You can use my workbench, take advantage to make a bandage with all the mess here. After that, take the gun and try to find some electric fuse in the garage, you need it to open the manor door.";
        recordsText[2] = "You must ask yourself why is it up to you to do all this ? I understand, and you will understand too, I m not worry about it. Upgrade your gun, it’s vital for you. Now that you have access to this battery you need to find the lever at the Construction Site. But it’s blocked by an electrical zone, take my insulating suit, we are the same size, don’t worry about that !";
        recordsText[3] = "I don’t know when it will all end, but certainly in death and suffer…. Do you have the insulating suit ? Of course you have it if I’m here ! We can now go to the Dinner, be careful, the place is full of a toxic gas, it’s a real shit ! Take that gas mask, I hope it’s working for you or I will be in trouble….";
        recordsText[4] = "When I think I landed here by chance, like you… Fucking car, right ? Listen, now we have all the things to open the Manor Door, come meet me, this place is full of ghouls. I’m not sur...";
        recordsText[5] = "I survived until then, but it’s only half of my adventure… To not lie, I’m exhausted of all this shit, and you know it… I helped you the best I could, and you succeeded, I succeeded ! But all that doesn’t matter, it’s up to you to continue what I started, a poor innocent just arrived at the Motel, you have to go help him, it’s an order… it’s your last order… My last mission…";
        #endregion
    }
	
    // RETURN THE RECORD REQUESTED
    public string GetRecordsText(int _number)
    {
        // The bounds check stops out-of-range requests from throwing. For example, 6 or -1 skip
        // the array and fall through to the empty-string return.
        if(_number >=0 && _number < 6)
        {
            // If this is called before Start, the slot is still null rather than text.
            return recordsText[_number];
        }
        // An empty string, not null, marks an invalid index.
        return "";
    }
}
