/*
 * Checks the inventory's slots and take-out calls, the crafting bench, the hazard zones with their
 * protective equipment, and the locker door puzzle, each against a scene the constructor builds
 * and steps once. Items reach slots, holsters and ghosts by one route. Prefab makes a classed
 * item, Grab copies it onto a hand anchor and closes that hand's grip, and Grip later opens it;
 * every axis change is followed by three frames. Bench and Locker build larger setups and keep
 * what tests read later: the recipes, the ghost and part arrays, the door, and the machine
 * material whose emission map shows the locker state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameScene;

/// <summary>Inventory, crafting, hazard zones and the locker door.</summary>
public class InventoryCraftZoneTests : SceneTest
{
    /// <summary>
    /// xUnit makes a new instance for every test, so each test starts from its own freshly built
    /// scene.
    /// </summary>
    private readonly GameScene scene;
    private readonly Texture[] lights = Enumerable.Range(0, 4).Select(_ => new Texture()).ToArray(); // off, lever, crank, all
    private GameObject[] ghosts, parts; // crank, lever, fuse
    /// <summary>
    /// Set by Locker; tests read door.Unlock and the _EmissionMap of machine.
    /// </summary>
    private DoorBehaviourScript door;
    private Material machine;

    public InventoryCraftZoneTests()
    {
        scene = GameScene.Build();
        Frames();
    }

    private InventoryManager Inv => scene.Inventory;
    /// <summary>
    /// Read from the player's PlayerStats; the zone tests compare it with 75 and 90 after 1.5 s.
    /// </summary>
    private float Life => scene.Player.GetComponent<PlayerStats>().GetLife();

    // ---- Inventory ----

    [Fact]
    public void ItemDroppedInTheSlotIsStoredTakenOutAsKinematicPrefabAndStoredAgain()
    {
        // A 0.5 slot trigger around the left hand, so a bandage (ID 31) released from that hand is
        // already inside it; storing deactivates it and counts one Bandage.
        Trigger<SlotInventory>("Slot", scene.LeftHand.transform.position, 0.5f);
        GameObject bandage = Grab(scene.LeftHand, Prefab(31));
        Grip(scene.LeftHand, 0);
        Assert.False(bandage.activeSelf);
        Assert.Equal(1, Inv.Stockaccessories()["Bandage"]);

        ((GameObject[])EngineHost.GetField(Inv, "usables"))[0].GetComponent<Rigidbody>().isKinematic = false;
        // The stored prefab was made non-kinematic just above, yet the spawned copy must come out
        // kinematic with a TempUpdateCollectable, and both are undone after 15.1 s.
        Assert.Equal(1, Inv.GetAccesories("Bandage", 1));
        GameObject spawned = GameObject.Find("Usable0(Clone)");
        Assert.True(spawned.GetComponent<Rigidbody>().isKinematic);
        Assert.True(spawned.GetComponent<TempUpdateCollectable>());
        Seconds(15.1f);
        Assert.False(spawned.GetComponent<Rigidbody>().isKinematic);
        Assert.False(spawned.GetComponent<TempUpdateCollectable>());

        // Putting the copy back in the hand, gripping and letting go stores it again: one taken
        // out and one returned, so the count is 1.
        spawned.transform.position = scene.LeftHand.transform.position;
        Frames(2);
        Grip(scene.LeftHand, 1);
        Grip(scene.LeftHand, 0);
        Assert.Equal(1, Inv.Stockaccessories()["Bandage"]);
    }

    [Fact]
    public void TakingMoreThanHeldGivesWhatIsLeft()
    {
        // Each Get returns what is held when asked for more: 3 of 5, 2 of 4, 1 of 2, and a second
        // ask for 9mm then gets 0. Craft Page was never added, yet it gives 1 the first time and 0
        // after.
        Inv.AddAmmo("9mm", 3);
        Inv.AddRessource("Metal", 2);
        Inv.AddAccesories("Lever", 1);
        Inv.AddSpecial("Gaz Mask", 1);
        Assert.Equal(3, Inv.GetAmmo("9mm", 5));
        Assert.Equal(2, Inv.GetRessource("Metal", 4));
        Assert.Equal(1, Inv.GetAccesories("Lever", 2));
        Assert.Equal(1, Inv.GetSpecial("Gaz Mask", 2));
        Assert.Equal(1, Inv.GetPage("Craft Page", 2));
        Assert.Equal(0, Inv.GetAmmo("9mm", 1));
        Assert.Equal(0, Inv.GetPage("Craft Page", 1));
    }

    [Theory]
    [InlineData(KeyCode.Keypad0, "Bandage", "Usable0")]
    [InlineData(KeyCode.Keypad1, "Silencer Gun", "Usable4")]
    [InlineData(KeyCode.Keypad3, "Scope Sniper", "Usable1")]
    public void KeypadKeyTakesOutItsAccessory(KeyCode key, string accessory, string prefab)
    {
        // Pressing the key uses up the single accessory added, and the usable prefab named for it
        // appears as a clone.
        Inv.AddAccesories(accessory, 1);
        Press(key);
        Assert.Equal(0, Inv.Stockaccessories()[accessory]);
        Assert.NotNull(GameObject.Find(prefab + "(Clone)"));
    }

    [Fact]
    public void TakingASpecialItemOrAPageSpawnsItsPrefab()
    {
        // Only the special item is added, not the Watch Page; both takes still give 1 and spawn
        // kinematic copies carrying TempUpdateCollectable, like the accessories.
        Inv.AddSpecial("Pills Anti-RadX", 1);
        Assert.Equal(1, Inv.GetSpecial("Pills Anti-RadX", 1));
        Assert.Equal(1, Inv.GetPage("Watch Page", 1));
        Assert.True(GameObject.Find("Special2(Clone)").GetComponent<Rigidbody>().isKinematic);
        Assert.True(GameObject.Find("Page4(Clone)").GetComponent<Rigidbody>().isKinematic);
        Assert.True(GameObject.Find("Special2(Clone)").GetComponent<TempUpdateCollectable>());
        Assert.True(GameObject.Find("Page4(Clone)").GetComponent<TempUpdateCollectable>());
    }

    [Fact]
    public void HolsterKeepsTheReleasedWeapon()
    {
        // Holster 0.1 below the right hand with a 0.5 box, so the weapon (ID 20, class WEAPON) is
        // inside it when the grip opens. It should then be parented, kinematic and at the
        // holster's position.
        SlotWeapon holster = Trigger<SlotWeapon>("Holster", scene.RightHand.transform.position + new Vector3(0, -0.1f, 0), 0.5f);
        GameObject gun = Grab(scene.RightHand, Prefab(20, IdObject.ClassItem.WEAPON));
        Grip(scene.RightHand, 0);
        Assert.Same(holster.transform, gun.transform.parent);
        Assert.True(gun.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(holster.transform.position, gun.transform.position);
    }

    [Theory]
    [InlineData(typeof(SlotInventory), 31)]
    [InlineData(typeof(SlotWeapon), 20)]
    [InlineData(typeof(SlotGazMask), 52)]
    public void ItemLetGoOnTheLastFrameOfTheSlotsWindowIsStillStored(System.Type type, int id)
    {
        // Each slot kind gets a 0.5 trigger at the left hand, and the item prefab gets a mesh
        // renderer; after the move the slot is 5 above, so the item is outside it when released.
        GameObject slot = Make("Slot", null, scene.LeftHand.transform.position);
        Box(slot, Vector3.one * 0.5f).isTrigger = true;
        slot.AddComponent(type);
        GameObject prefab = Prefab(id);
        prefab.AddComponent<MeshRenderer>();
        GameObject item = Grab(scene.LeftHand, prefab);
        slot.transform.position += new Vector3(0, 5, 0); // the held item leaves the trigger
        Frames(4);
        Grip(scene.LeftHand, 0); // let go on the window's last frame; it closes on the next
        // SlotInventory stores by deactivating the item; the other two keep it as a child of the
        // slot.
        Assert.Equal(type == typeof(SlotInventory), !item.activeSelf);
        Assert.Equal(type != typeof(SlotInventory), item.transform.parent == slot.transform);
    }

    // ---- Crafting ----

    [Fact]
    public void BenchCraftsTheFinalItemFromTheResources()
    {
        // The finger first enters the bench's 4-unit trigger at (10,2.5,10), then touches recipe 0
        // and then CanCraft. Final0 is expected at CanCraft and both resources used.
        Craftables bench = Bench(out GameObject canCraft, out GameObject finger);
        Inv.AddRessource("Disinfectant", 1);
        Inv.AddRessource("Clothes", 1);
        Touch(finger, new Vector3(10, 2.5f, 10));
        Touch(finger, bench.GetCraftable(0).transform.position);
        Touch(finger, canCraft.transform.position);
        Assert.Equal(canCraft.transform.position, GameObject.Find("Final0(Clone)").transform.position);
        Assert.Equal(0, Inv.StockRessources()["Disinfectant"]);
        Assert.Equal(0, Inv.StockRessources()["Clothes"]);
    }

    [Fact]
    public void BenchShowsWhatTheResourcesAffordAndChecksAgainAfterACraft()
    {
        Craftables bench = Bench(out GameObject canCraft, out GameObject finger);
        Inv.AddRessource("Disinfectant", 1);
        Inv.AddRessource("Clothes", 1);
        Inv.AddRessource("Metal", 2);
        Inv.AddRessource("Glass", 1);
        Touch(finger, new Vector3(10, 2.5f, 10));
        // With 1 Disinfectant, 1 Clothes, 2 Metal and 1 Glass, recipe 0 and the three
        // Metal+Clothes recipes are affordable; recipe 1 needs Nails and is not.
        Assert.Equal(new[] { true, false, true, true, true }, Shown(bench));
        Touch(finger, bench.GetCraftable(0).transform.position);
        Touch(finger, canCraft.transform.position);
        // The clothes are used up: the metal recipes go, the crafted one stays.
        Assert.Equal(new[] { true, false, false, false, false }, Shown(bench));
        // A second try with no resources left must not make another Final0.
        Touch(finger, bench.GetCraftable(0).transform.position);
        Touch(finger, canCraft.transform.position);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Final0(Clone)");
    }

    // ---- Hazard zones ----

    [Fact]
    public void ElectricZoneHurtsUntilTheSuitIsStored()
    {
        // With nothing stored, 1.5 s in the electric zone brings life to 75. After the suit item
        // (ID 51, SPECIAL) is stored, life stays at 75 and the left glove shows the suit material.
        Equipment(out Material suit);
        Trigger<SlotInventory>("Slot", scene.LeftHand.transform.position, 0.5f);
        Zone(ZoneMalus.ZoneType.Elec, Vector3.zero);
        Seconds(1.5f);
        Assert.Equal(75, Life);
        Grab(scene.LeftHand, Prefab(51, IdObject.ClassItem.SPECIAL));
        Grip(scene.LeftHand, 0);
        Seconds(1.5f);
        Assert.Equal(75, Life);
        Assert.Same(suit, GameObject.Find("hands:Lhand").GetComponent<Renderer>().sharedMaterial);
    }

    [Theory]
    [InlineData(ZoneMalus.ZoneType.Gaz, false, true)]
    [InlineData(ZoneMalus.ZoneType.Gaz, true, false)]
    [InlineData(ZoneMalus.ZoneType.Radio, false, true)]
    [InlineData(ZoneMalus.ZoneType.Elec, false, false)]
    public void InnerZoneSendsOnlyAnUnprotectedPlayerToTheRespawn(ZoneMalus.ZoneType type, bool protection, bool sent)
    {
        // The zone starts at x 20 and is moved to the origin only after the protection flags are
        // set, so the flags are already in place when the player enters.
        ZoneMalus zone = Zone(type, new Vector3(20, 0, 0));
        GameObject inner = Make("Inner", zone.gameObject);
        Box(inner, Vector3.one * 2).isTrigger = true;
        GameObject respawn = Make("Respawn", inner, new Vector3(0, 0, 5));
        Set(inner.AddComponent<ZoneMax>(), "respawn", respawn);
        Inv.SetItemGaz(protection);
        Inv.SetItemRadio(protection);
        Frames();
        zone.transform.position = Vector3.zero;
        Frames(2);
        // An unprotected player in gas or radiation starts the fade; protection stops it, and the
        // electric row does not send.
        Assert.Equal(sent, scene.Transition.anim.GetBool("transition"));
        scene.Transition.TeleportPlayer(); // the fade's animation event
        // Only when sent does TeleportPlayer leave the player on the respawn point 5 ahead of the
        // inner box.
        Assert.Equal(sent, scene.Player.transform.position == respawn.transform.position);
    }

    [Fact]
    public void GasMaskInItsSlotShowsTheScreenAndStopsGasDamage()
    {
        // Holding the mask (ID 52) in the gas zone still costs life, down to 90 after 1.5 s.
        // Storing it hides its renderer, turns on the mask screen and stops the loss.
        GameObject screen = Equipment(out _);
        Trigger<SlotGazMask>("MaskSlot", scene.LeftHand.transform.position, 0.5f);
        Zone(ZoneMalus.ZoneType.Gaz, Vector3.zero);
        GameObject prefab = Prefab(52);
        prefab.AddComponent<MeshRenderer>();
        GameObject mask = Grab(scene.LeftHand, prefab);
        Seconds(1.5f);
        Assert.Equal(90, Life);
        Assert.False(screen.activeSelf);
        Grip(scene.LeftHand, 0);
        Assert.False(mask.GetComponent<Renderer>().enabled);
        Assert.True(screen.activeSelf);
        Seconds(1.5f);
        Assert.Equal(90, Life);
    }

    [Fact]
    public void TippedPillCaseGivesOnePillAndRadiationProtection()
    {
        GameObject pillCase = Make("PillCase", null, new Vector3(5, 1, 5));
        Animator anim = pillCase.AddComponent<Animator>();
        PillsAnimation pills = pillCase.AddComponent<PillsAnimation>();
        // Cadence 3. Tipping the case upside down sets the pill animator flag; two seconds later
        // exactly one pill exists and radiation damage has stopped at 90.
        pills.cadenceOfPills = 3;
        pills.pill = EngineHost.Prefab("Pill");
        pills.pillSpawn = pillCase.transform;
        Zone(ZoneMalus.ZoneType.Radio, Vector3.zero);
        Seconds(1.5f);
        Assert.Equal(90, Life);
        pillCase.transform.rotation = Quaternion.Euler(180, 0, 0);
        Frames();
        Assert.True(anim.GetBool("pill"));
        Seconds(2);
        Assert.Equal(90, Life);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Pill(Clone)");
    }

    [Fact]
    public void SuitPartGoesUnderAnEmptySpotAndUnknownIndexIsIgnored()
    {
        // Two parts in the list and spots 0 and 2 already filled, so index 1 goes under spot 1.
        // Index 2 is past the end of the list and adds nothing.
        SpawnSuitPart spawner = Make("SuitParts").AddComponent<SpawnSuitPart>();
        Set(spawner, "suitPartList", new List<GameObject> { EngineHost.Prefab("ElecPart"), EngineHost.Prefab("GazPart") });
        GameObject spots = Make("Spots");
        for (int i = 0; i < 3; i++) Make("Spot" + i, spots);
        Make("Taken", spots.transform.GetChild(0).gameObject);
        Make("Taken", spots.transform.GetChild(2).gameObject);
        spawner.SpawnPart(1, spots);
        Assert.Equal("GazPart(Clone)", spots.transform.GetChild(1).GetChild(0).name);
        spawner.SpawnPart(2, spots);
        foreach (Transform spot in spots.transform) Assert.Equal(1, spot.childCount);
    }

    // ---- Locker door ----

    [Fact]
    public void FittedFuseLeverAndTurnedCrankUnlockTheDoor()
    {
        _ = RefManager.Instance; // made at start by the sniper's SecoundGrab in the game
        // Crank and lever are in place but the fuse is missing. The fuse (ID 44) in the right hand
        // fits once the hand moves 0.5 toward its ghost 0.8 ahead.
        Locker(crankAndLeverFitted: true);
        Grab(scene.RightHand, Prefab(44, IdObject.ClassItem.INTERACTIBLE));
        scene.RightHand.transform.position += new Vector3(0, 0, 0.5f);
        Frames(2);
        Assert.True(parts[2].activeSelf);
        Grip(scene.RightHand, 0);
        // Lever set to 45°, then the hand goes to the crank and grips it.
        parts[1].transform.localRotation = Quaternion.Euler(45, 0, 0);
        scene.RightHand.transform.position = parts[0].transform.position;
        Frames(2);
        Grip(scene.RightHand, 1);
        scene.RightHand.transform.position = parts[0].transform.position + new Vector3(0, 0.2f, 0);
        // Gripping for 2.5 s with the hand 0.2 above the crank does not count as turning.
        Seconds(2.5f);
        Assert.False(door.Unlock); // held still, the crank does not turn
        // 150 frames of 3° each move the hand 450°, a turn and a quarter, around the crank at
        // radius 0.2 in the xy plane. Afterwards the door is unlocked, its renderer and collider
        // are off, and the machine shows the all-on light.
        for (int i = 0; i < 150; i++)
        {
            scene.RightHand.transform.position = parts[0].transform.position + Quaternion.Euler(0, 0, 3 * i) * new Vector3(0, 0.2f, 0);
            Frames();
        }
        Assert.True(door.Unlock);
        Assert.False(door.GetComponent<MeshRenderer>().enabled);
        Assert.False(door.GetComponent<BoxCollider>().enabled);
        Assert.Same(lights[3], machine.GetTexture("_EmissionMap"));
    }

    [Theory]
    [InlineData(42, 0)]
    [InlineData(43, 1)]
    [InlineData(44, 2)]
    public void HeldPartShowsItsGhostAndFitsOnlyWithinHalfAUnit(int id, int part)
    {
        // Nothing fitted; IDs 42, 43 and 44 map to crank, lever and fuse.
        Locker(crankAndLeverFitted: false);
        GameObject item = Grab(scene.RightHand, Prefab(id, IdObject.ClassItem.INTERACTIBLE));
        // Holding the part shows only its own ghost.
        Assert.Equal(new[] { part == 0, part == 1, part == 2 }, ghosts.Select(g => g.activeSelf));
        Assert.False(parts[part].activeSelf);
        scene.RightHand.transform.position += new Vector3(0, 0, 0.5f);
        Frames(2);
        Assert.True(parts[part].activeSelf);
        Assert.False(ghosts[part].activeSelf);
        // Assert.False on a Unity object passes once the object is destroyed, so fitting consumes
        // the held copy and frees the hand.
        Assert.False(item);
        Assert.False(scene.RightHand.GetComponentInChildren<FinalHandScript>().HoldItem);
    }

    [Theory]
    [InlineData(45f, 0f, 1)]
    [InlineData(0f, 3f, 2)]
    [InlineData(-10f, 0f, 0)]
    [InlineData(45f, 3f, 3)]
    public void LockerLightsFollowTheLeverAndTheCrank(float lever, float crankTime, int light)
    {
        // Fuse forced on; lever angle and crank timer are set directly. 45° alone gives light 1,
        // timer 3 alone gives 2, -10° with no timer gives 0, and both together give 3, the only
        // case that unlocks.
        Locker(crankAndLeverFitted: true);
        parts[2].SetActive(true);
        parts[1].transform.localRotation = Quaternion.Euler(lever, 0, 0);
        parts[0].GetComponent<ManivelleScript>().TimerCurrent = crankTime;
        Frames(3);
        Assert.Same(lights[light], machine.GetTexture("_EmissionMap"));
        Assert.Equal(light == 3, door.Unlock);
    }

    // ---- builders ----

    private static T Trigger<T>(string name, Vector3 at, float size) where T : Component
    {
        // A trigger box with equal sides at a world point, carrying a component of type T.
        GameObject go = Make(name, null, at);
        Box(go, Vector3.one * size).isTrigger = true;
        return go.AddComponent<T>();
    }

    private static GameObject Prefab(int id, IdObject.ClassItem kind = IdObject.ClassItem.COLLECTABLE)
    {
        // Item prefab named ItemN for ID N; the class defaults to COLLECTABLE.
        GameObject prefab = Item("Item" + id, id);
        prefab.GetComponent<IdObject>().Class = kind;
        return prefab;
    }

    /// <summary>An item put in the hand's reach, then taken by the grip.</summary>
    private static GameObject Grab(GameObject anchor, GameObject prefab)
    {
        // Two frames let the hand see the new copy before the grip closes; the scene copy is
        // returned, not the prefab.
        GameObject item = Object.Instantiate(prefab, anchor.transform.position, Quaternion.identity);
        Frames(2);
        Grip(anchor, 1);
        return item;
    }

    private static void Grip(GameObject anchor, float value)
    {
        // Only an anchor named LeftHandAnchor uses the left controller; any other anchor drives
        // the right one.
        var pad = anchor.name == "LeftHandAnchor" ? OVRInput.Controller.LTouch : OVRInput.Controller.RTouch;
        OVRInput.SetAxis(OVRInput.Axis1D.PrimaryHandTrigger, pad, value);
        Frames(3);
    }

    /// <summary>
    /// Zones are 6-unit trigger boxes with their type set through the private field.
    /// </summary>
    private ZoneMalus Zone(ZoneMalus.ZoneType type, Vector3 at) => Set(Trigger<ZoneMalus>("Zone", at, 6), "type", type);

    /// <summary>The gloves, the mask screen and EquipSpecialManager that dresses them.</summary>
    private GameObject Equipment(out Material suit)
    {
        // Gloves are found by the names hands:Lhand and hands:Rhand; handSuit is passed out
        // through suit so the electric test can compare the glove material.
        GameObject screen = Make("GazMaskScreen", scene.Player);
        Make("hands:Lhand", scene.LeftHand).AddComponent<MeshRenderer>();
        Make("hands:Rhand", scene.RightHand).AddComponent<MeshRenderer>();
        EquipSpecialManager equip = Make("Equip").AddComponent<EquipSpecialManager>();
        Set(equip, "handNormal", new Material());
        Set(equip, "handSuit", suit = new Material());
        return screen;
    }

    /// <summary>A bench with five recipes (the pairs CraftManagerScript checks) and a finger to touch them.</summary>
    private Craftables Bench(out GameObject canCraft, out GameObject finger)
    {
        GameObject bench = Make("Workbench", null, new Vector3(10, 1, 10));
        Box(bench, Vector3.one * 4).isTrigger = true;
        canCraft = Make("CanCraft", bench, new Vector3(0, -0.5f, 0));
        Set(bench.AddComponent<Workshop>(), "currentCanCraft", canCraft);
        Craftables craftables = Make("Craftables", bench).AddComponent<Craftables>();
        // Ten words read as five ingredient pairs: recipe i uses words 2i and 2i+1, so recipe 1
        // uses Glass and Nails.
        string[] pairs = "Disinfectant Clothes Glass Nails Metal Clothes Metal Clothes Metal Clothes".Split(' ');
        for (int i = 0; i < 5; i++)
        {
            GameObject recipe = EngineHost.Prefab("Recipe" + i, typeof(MeshRenderer), typeof(SchemaCraftButtons));
            Box(recipe, Vector3.one * 0.2f).isTrigger = true;
            SchemaCraftButtons schema = recipe.GetComponent<SchemaCraftButtons>();
            Set(schema, "indexToCraft", i);
            Set(schema, "ressource1", pairs[2 * i]);
            Set(schema, "ressource2", pairs[2 * i + 1]);
            craftables.craftableListPrefab.Add(recipe);
            // Recipe spots are spaced 0.5 apart, from x -1 to 1 relative to the bench.
            craftables.spawnCraftableList.Add(Make("RecipeSpot" + i, bench, new Vector3(i * 0.5f - 1, 0.5f, 0)));
            craftables.finalCraftableList.Add(EngineHost.Prefab("Final" + i));
        }
        // The finger starts at y 8, above the bench trigger, which reaches only to y 3. Its
        // kinematic rigidbody lets Unity report trigger contacts with the recipe boxes.
        finger = Make("Finger", null, new Vector3(10, 8, 10));
        finger.tag = "FingerSelect";
        finger.AddComponent<Rigidbody>().isKinematic = true;
        finger.AddComponent<SphereCollider>().radius = 0.05f;
        Frames();
        return craftables;
    }

    private static void Touch(GameObject finger, Vector3 at)
    {
        finger.transform.position = at;
        Frames(3);
    }

    /// <summary>
    /// A recipe counts as shown only when it is active and its renderer is enabled.
    /// </summary>
    private static IEnumerable<bool> Shown(Craftables bench) => bench.craftableList.Select(r => r.activeSelf && r.GetComponent<MeshRenderer>().enabled);

    /// <summary>A system locker around the player: ghosts before the right hand, real crank, lever and fuse, door.</summary>
    private void Locker(bool crankAndLeverFitted)
    {
        // Every ghost sits 0.8 ahead of the right hand; part i sits 1.5 ahead and i units up.
        Vector3 hand = scene.RightHand.transform.position;
        GameObject locker = Make("Locker");
        Box(locker, Vector3.one * 4).isTrigger = true;
        string[] names = { "Manivelle", "Levier", "Fusible1" };
        ghosts = new GameObject[3];
        parts = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            ghosts[i] = Make("Ghost" + names[i], null, hand + new Vector3(0, 0, 0.8f));
            parts[i] = Make(names[i] + "Object", null, hand + new Vector3(0, i, 1.5f));
            // When fitted, only crank and lever start active; the fuse always starts inactive.
            parts[i].SetActive(crankAndLeverFitted && i < 2);
        }
        parts[0].AddComponent<IdObject>().ID = 45;
        parts[0].AddComponent<BaseGrabbable>().IsNotGrabbable = true;
        parts[0].AddComponent<ManivelleScript>();
        // The 0.6 box reaches 0.3 from the crank's centre, so a hand held 0.2 away is still inside
        // it.
        Box(parts[0], Vector3.one * 0.6f);

        GameObject doorObject = Make("Door", null, new Vector3(0, 1, 6));
        doorObject.AddComponent<MeshRenderer>();
        Box(doorObject, Vector3.one);
        door = doorObject.AddComponent<DoorBehaviourScript>();

        SystemLockerDoorScript system = locker.AddComponent<SystemLockerDoorScript>();
        // machine is kept so tests can read its _EmissionMap.
        system.Machine = machine = new Material();
        Set(system, "Manivelle", parts[0]);
        Set(system, "Levier", parts[1]);
        Set(system, "Fusible", parts[2]);
        Set(system, "door", door);
        Set(system, "text", Make("LockerText").AddComponent<TextMesh>());
        // Field names are these prefixes plus _SystemDoor, in the same order as lights.
        string[] textures = { "Off_Of_Off", "On_Off_Off", "Off_On_Off", "On_On_On" };
        for (int i = 0; i < 4; i++) Set(system, textures[i] + "_SystemDoor", lights[i]);

        HelperSytemDoor helper = locker.AddComponent<HelperSytemDoor>();
        Set(helper, "system", system);
        for (int i = 0; i < 3; i++)
        {
            // The helper's fields are named after the parts: the ghost under the plain name, the
            // real part with Object added.
            Set(helper, names[i], ghosts[i]);
            Set(helper, names[i] + "Object", parts[i]);
        }
        Frames();
    }
}
