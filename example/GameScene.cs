/*
 * Builds the game scene in code and hands back an object whose public fields point at its key
 * parts, which Program reads after the run (Loot, Data, Player). Build passes Fill to
 * EngineHost.LoadScene, which calls it to create the scene. Fill works top to bottom, so the
 * player comes first and the hands, diary and torch hang under its anchors. It then adds the
 * spawners and their blank prefabs, the inventory and pools, the managers, lighting and a debug
 * rig prefab. Private serialized fields are filled by name through Set. Item, Tape, Items and
 * Stored make prefabs through EngineHost.Prefab, while Make creates plain scene objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;

/// <summary>
/// The game scene, built in code from the real classes as the engine would load it: the player
/// with the Oculus rig, the managers, the spawners and their blank prefabs.
/// </summary>
public class GameScene
{
    public GameObject Player, LeftHand, RightHand, Diary;
    public DataManager Data;
    public SpawnCollectable Loot;
    public SpawnCassette Cassettes;
    public InventoryManager Inventory;
    public TransitionFondue Transition;
    public FollowSubtitles Subtitles;
    public LightCycle Cycle;
    public Torch Torch;
    public GameObject Cassette0, GouleDead, GouleEnd;

    public static GameScene Build()
    {
        var scene = new GameScene();
        EngineHost.LoadScene(scene.Fill);
        return scene;
    }

    private void Fill()
    {
        // The ground box is 1 high and centred at y -0.5, so its top face sits at y 0, where every
        // other object stands.
        Box(Make("Ground", null, new Vector3(0, -0.5f, 0)), new Vector3(100, 1, 100));

        Player = Make("Player");
        Player.tag = "Player";
        CharacterController body = Player.AddComponent<CharacterController>();
        // A height of 1.8 with its centre at 0.9 puts the bottom of the capsule at the player's
        // origin, so the player starts standing on the ground top.
        body.height = 1.8f;
        body.center = new Vector3(0, 0.9f, 0);
        // PlayerStats is given the CharacterController added just above, through its private
        // field.
        Set(Player.AddComponent<PlayerStats>(), "playerControler", Player.GetComponent<CharacterController>());
        Player.AddComponent<Rigidbody>().isKinematic = true;
        Player.AddComponent<playerSas>();
        Set(Player.AddComponent<WalkSoundScript>(), "LimitDistStep", 1f);
        Player.AddComponent<OVRPlayerController>();
        GameObject eye = Make("CenterEyeAnchor", Player, new Vector3(0, 1.7f, 0));
        eye.tag = "MainCamera";
        eye.AddComponent<Camera>();
        // Hand returns the anchor, not the hand, so LeftHand and RightHand are the anchors, and
        // anything parented to them later (laser start, diary, torch) is a sibling of the hand.
        // Hand reads Player, so these calls must come after Player is created.
        LeftHand = Hand("LeftHandAnchor", "CustomHandLeft", OVRInput.Controller.LTouch, new Vector3(-0.3f, 1.2f, 0.3f));
        RightHand = Hand("RightHandAnchor", "CustomHandRight", OVRInput.Controller.RTouch, new Vector3(0.3f, 1.2f, 0.3f));
        Make("LaserStart", RightHand, Vector3.zero);
        Make("EventSystem").AddComponent<OVRInputModule>();
        Diary = Make("Diary", LeftHand, new Vector3(0, 0.1f, 0.2f));
        Diary.AddComponent<DiaryScript>();
        Make("InputManager").AddComponent<InputManager>();

        GameObject subtitles = Make("Subtitles");
        Subtitles = subtitles.AddComponent<FollowSubtitles>();
        Make("SubtitlesText", subtitles, Vector3.zero).AddComponent<TextMesh>();
        Make("Records").AddComponent<RecordsManager>();

        GameObject cassettes = Make("SpawnCassette");
        Cassettes = cassettes.AddComponent<SpawnCassette>();
        // Five tapes for five spots: i from 0 to 4 gives CassetteSpot1 to CassetteSpot5 at x 0, 2,
        // 4, 6, 8 (z 5), and Tape(1) to Tape(5) with IDs 61 to 65.
        var tapes = new GameObject[5];
        for (int i = 0; i < tapes.Length; i++)
        {
            Make("CassetteSpot" + (i + 1), cassettes, new Vector3(2 * i, 0, 5));
            tapes[i] = Tape(i + 1);
        }
        Set(Cassettes, "cassettes", tapes);
        // Tape 0 (ID 60) is not in the spawner's list. It becomes a scene instance at (1, 0, 1)
        // that starts inactive, and SetUpBeginning receives it below.
        Cassette0 = Instantiated(Tape(0), new Vector3(1, 0, 1));
        Cassette0.SetActive(false);
        GouleDead = Make("GouleDead", null, new Vector3(2, 0, 2));
        GouleEnd = Goule("GouleEnd", new Vector3(40, 0, 40));
        GameObject startAssets = Make("StartAssets");

        Inventory = Make("Inventory").AddComponent<InventoryManager>();
        // Stored sets each item's class from the first digit of its ID: 31, 39, 310, 311 and 315
        // give 3, 44, 43 and 42 give 4, and 51 to 53 give 5.
        Set(Inventory, "usables", Stored("Usable", 31, 39, 310, 311, 315, 44, 43, 42));
        Set(Inventory, "specialEquip", Stored("Special", 51, 52, 53));
        // Items names the pages Page0 to Page4 with IDs 10 to 14 and sets no class on them.
        Set(Inventory, "pagesTutorial", Items("Page", 5));
        Set(Inventory, "spawnUsables", Make("SpawnUsables", Player, new Vector3(0, 1, 0.5f)));
        GameObject craft = Make("Craft");
        craft.AddComponent<CraftManagerScript>();
        craft.AddComponent<PlayerCraftingScript>();

        GameObject pools = Make("Pools");
        // Ammo 110 and 111 and resources 11 to 18 all take class 1 from their first digit.
        Set(pools.AddComponent<Ammo>(), "ammoList", new List<GameObject>(Stored("Ammo", 110, 111)));
        Weapon weapon = pools.AddComponent<Weapon>();
        // Melee0 and Melee1, then Gun0 and Gun1, are tagged Weapon. Each pair has IDs 10 and 11,
        // because Items always numbers from 10.
        Set(weapon, "weaponsCacList", new List<GameObject>(Items("Melee", 2, "Weapon")));
        Set(weapon, "weaponsDistList", new List<GameObject>(Items("Gun", 2, "Weapon")));
        Set(pools.AddComponent<Resource>(), "resourceList", new List<GameObject>(Stored("Resource", 11, 12, 13, 14, 15, 16, 17, 18)));
        Set(pools.AddComponent<Comsumable>(), "comsumableList", new List<GameObject>(Items("Consumable", 2)));
        GameObject loot = Make("SpawnCollectable");
        // Set returns the component it wrote to, so Loot holds the SpawnCollectable itself.
        Loot = Set(loot.AddComponent<SpawnCollectable>(), "nbIndex", 5);
        // Spots 0 to 3 are placed at x 0, 3, 6 and 9 with z -3, as children of the loot object.
        // That is why Program can list them from Loot.transform.
        Spot(loot, 0, new[] { false, false }, true, false, false);
        Spot(loot, 1, new[] { true, true }, false, false, false);
        Spot(loot, 2, new bool[0], false, true, false);
        Spot(loot, 3, new bool[0], true, false, true);
        // SpawnManager gets the GameObject that holds the SpawnCollectable, not the component.
        Set(Make("SpawnManager").AddComponent<SpawnManager>(), "spawnCollectable", loot);

        GameObject data = Make("DataManager");
        // The same GameObject carries DataManager, SetUpBeginning and SetUpEnd. The start objects
        // built earlier (startAssets, Cassette0, GouleDead) are handed to SetUpBeginning.
        Data = Set(data.AddComponent<DataManager>(), "blocusZone1", Make("Blocus"));
        SetUpBeginning beginning = data.AddComponent<SetUpBeginning>();
        beginning.startAssets = startAssets;
        beginning.cassette0 = Cassette0;
        beginning.gouleDead = GouleDead;
        SetUpEnd end = data.AddComponent<SetUpEnd>();
        end.goule = GouleEnd;
        // The end room and its trigger are both placed at (0, 0, -20).
        end.posRoom = Make("EndRoom", null, new Vector3(0, 0, -20));
        end.triggerZone = Make("EndTrigger", null, new Vector3(0, 0, -20));
        Make("MenuManager").AddComponent<MenuManager>();

        Cycle = Make("LightCycle").AddComponent<LightCycle>();
        Cycle.sun = Make("Sun").AddComponent<Light>();
        Cycle.sunBake = Make("SunBake").AddComponent<Light>();
        Cycle.sun.intensity = 1;
        Cycle.nightColor = new Color(0.1f, 0.1f, 0.3f);
        GameObject fade = Make("Transition");
        Transition = fade.AddComponent<TransitionFondue>();
        // The Animator is added to the same object as TransitionFondue and assigned to its anim
        // field.
        Transition.anim = fade.AddComponent<Animator>();
        // The torch hangs 0.1 in front of the right-hand anchor, and its light is a child at the
        // torch's origin.
        Torch = Make("Torch", RightHand, new Vector3(0, 0, 0.1f)).AddComponent<Torch>();
        Make("TorchLight", Torch.gameObject, Vector3.zero).AddComponent<Light>();

        SpawnPlayer1 spawner = Make("SpawnPlayer").AddComponent<SpawnPlayer1>();
        // The debug rig is a prefab, not a scene object. The SpawnPlayer1 spawner receives it as
        // debugPrefab.
        GameObject debugRig = EngineHost.Prefab("DebugPlayer", typeof(Rigidbody), typeof(PlayerDebugController));
        // As with the player, a centre of 0.9 for a height of 1.8 puts the bottom of the box at
        // the rig's origin.
        Box(debugRig, new Vector3(0.5f, 1.8f, 0.5f)).center = new Vector3(0, 0.9f, 0);
        // cam is given the DebugCamera child GameObject, created through Child so it is built as
        // part of the prefab.
        PlayerDebugController controls = Set(debugRig.GetComponent<PlayerDebugController>(), "cam", Child(debugRig, "DebugCamera"));
        Set(controls, "speedRotation", 90f);
        Set(controls, "speedTranslation", 2f);
        Set(controls, "speedJump", 5f);
        Set(spawner, "debugPrefab", debugRig);
    }

    /// <summary>A hand anchor of the rig with its hand: FinalHandScript, a trigger sphere and the controller.</summary>
    private GameObject Hand(string anchorName, string handName, OVRInput.Controller controller, Vector3 position)
    {
        // The anchor sits at the given local position under Player. The hand sits at the anchor's
        // origin and is tagged Hand.
        GameObject anchor = Make(anchorName, Player, position);
        GameObject hand = Make(handName, anchor, Vector3.zero);
        hand.tag = "Hand";
        hand.AddComponent<FinalHandScript>().m_controller = controller;
        SphereCollider sphere = hand.AddComponent<SphereCollider>();
        sphere.radius = 0.1f;
        // The sphere is a trigger, so it reports overlaps without pushing items.
        sphere.isTrigger = true;
        return anchor;
    }

    /// <summary>An audio tape: a grabbable item that plays when held.</summary>
    private static GameObject Tape(int index)
    {
        // IDs run from 60 upward: Tape(3) gets ID 63 and audioTape 3.
        GameObject tape = Item("Cassette" + index, 60 + index);
        tape.AddComponent<PlayAudioTape>().audioTape = index;
        return tape;
    }

    /// <summary>A blank grabbable item prefab: IdObject, BaseGrabbable, a rigidbody and a box.</summary>
    public static GameObject Item(string name, int id, string tag = "Untagged")
    {
        // The prefab is a kinematic rigidbody with a 0.1 box. Its Offset child is created as part
        // of the prefab and becomes the grab offset, with SpeedLerp 10.
        GameObject item = EngineHost.Prefab(name, typeof(Rigidbody), typeof(IdObject), typeof(BaseGrabbable));
        item.tag = tag;
        item.GetComponent<Rigidbody>().isKinematic = true;
        item.GetComponent<IdObject>().ID = id;
        Box(item, new Vector3(0.1f, 0.1f, 0.1f));
        GameObject offset = Child(item, "Offset");
        item.GetComponent<BaseGrabbable>().ObjectOffset = offset;
        item.GetComponent<BaseGrabbable>().SpeedLerp = 10;
        return item;
    }

    /// <summary>An enemy as the scene holds one: agent, animator, the Goule script and its senses.</summary>
    public static GameObject Goule(string name, Vector3 position)
    {
        // The Goule is a scene object, not a prefab. Its 0.6 by 1.8 box has its bottom at the
        // origin.
        GameObject goule = Make(name, null, position);
        goule.AddComponent<NavMeshAgent>().speed = 1;
        goule.AddComponent<Animator>();
        Box(goule, new Vector3(0.6f, 1.8f, 0.6f)).center = new Vector3(0, 0.9f, 0);
        Goule script = goule.AddComponent<Goule>();
        script.life = 100;
        script.damageDeal = 10;
        script.cadenceAttack = 1;
        script.viewRadius = 15;
        script.viewAngle = 120;
        // ~0 sets every layer bit, so every layer is a target, while 1 << 8 makes layer 8 the only
        // obstacle layer.
        script.targetMask = ~0;
        script.obstacleMask = 1 << 8;
        script.wanderTime = 3;
        script.radiusWalking = 5;
        script.distanceStopAggro = 30;
        return goule;
    }

    /// <summary>
    /// Names are name plus index and IDs are 10 plus index: Items("Gun", 2) gives Gun0 with ID 10
    /// and Gun1 with ID 11.
    /// </summary>
    private static GameObject[] Items(string name, int count, string tag = "Untagged")
    {
        var items = new GameObject[count];
        for (int i = 0; i < count; i++) items[i] = Item(name + i, 10 + i, tag);
        return items;
    }

    /// <summary>Prefabs of what the inventory stores, by their IDs; an ID's first digit is its class, as in SlotInventory's table.</summary>
    private static GameObject[] Stored(string name, params int[] ids)
    {
        var items = new GameObject[ids.Length];
        for (int i = 0; i < ids.Length; i++)
        {
            items[i] = Item(name + i, ids[i]);
            int kind = ids[i];
            while (kind >= 10) kind /= 10;
            items[i].GetComponent<IdObject>().Class = (IdObject.ClassItem)kind;
        }
        return items;
    }

    private static void Spot(GameObject loot, int index, bool[] weapons, bool ammo, bool resources, bool consumable)
    {
        MapSpawnsCollectable spot = Make("Spot" + index, loot, new Vector3(3 * index, 0, -3)).AddComponent<MapSpawnsCollectable>();
        Set(spot, "isWeapon", weapons);
        Set(spot, "isAmmo", ammo);
        Set(spot, "isResources", resources);
        Set(spot, "isComsumable", consumable);
    }

    /// <summary>
    /// The copy keeps the prefab's name, so objects made this way can be found under that name.
    /// </summary>
    private static GameObject Instantiated(GameObject prefab, Vector3 position)
    {
        GameObject go = Object.Instantiate(prefab, position, Quaternion.identity);
        go.name = prefab.name;
        return go;
    }

    public static GameObject Make(string name, GameObject parent = null, Vector3 localPosition = default)
    {
        var go = new GameObject(name);
        // Passing false keeps the local offset rather than the world position. For a root object
        // the local position is the world position.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = localPosition;
        return go;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        // The previous flag value is restored afterwards, so a call made while assets are already
        // being built leaves the flag on.
        bool asset = EngineHost.BuildingAssets;
        EngineHost.BuildingAssets = true;
        GameObject child = Make(name, parent);
        EngineHost.BuildingAssets = asset;
        return child;
    }

    /// <summary>
    /// The collider is returned so that callers can set its centre.
    /// </summary>
    public static BoxCollider Box(GameObject go, Vector3 size)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        return box;
    }

    /// <summary>
    /// Returns the target, so a call can both write a field and assign or chain the component.
    /// </summary>
    public static T Set<T>(T target, string field, object value) => EngineHost.SetField(target, field, value);
}
