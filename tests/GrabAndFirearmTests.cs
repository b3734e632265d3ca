/*
 * Drives the VR hand scripts and firearms with scripted OVRInput values, then checks grabbing,
 * releasing, throwing, loading, firing and attachment snapping. Each test builds a scene and
 * places objects through the builders. It sets grip or index axes and steps frames or seconds. It
 * then asserts on parents, rigidbody flags, the IDs InputManager reports per hand, ammo counts and
 * the FMOD events started. Grab is the shared entry: it moves the item onto the anchor and lets a
 * frame pass before the grip closes, because the grip only takes an item the hand already has as a
 * candidate. Shots are made by calling FireSniper or FireWeaponEffect directly.
 */
using UnityEngine;
using Xunit;
using static GameScene;

public class GrabAndFirearmTests : SceneTest
{
    /// <summary>
    /// Short aliases for the two Touch controllers and the grip and index axes, used wherever input
    /// is scripted.
    /// </summary>
    private const OVRInput.Controller L = OVRInput.Controller.LTouch, R = OVRInput.Controller.RTouch;
    private const OVRInput.Axis1D Grip = OVRInput.Axis1D.PrimaryHandTrigger, Index = OVRInput.Axis1D.PrimaryIndexTrigger;

    /// <summary>
    /// Cube collider with equal sides; Gun uses 0.1 for the body and 0.02 for the bullet.
    /// </summary>
    private static BoxCollider Box(GameObject go, float size) => GameScene.Box(go, Vector3.one * size);

    /// <summary>
    /// The hand script sits on a child of the anchor, so it is looked up below the anchor, not on
    /// it.
    /// </summary>
    private static FinalHandScript Hand(GameObject anchor) => anchor.GetComponentInChildren<FinalHandScript>();

    /// <summary>Brings an item into a hand's sphere, then closes that hand's grip.</summary>
    private static void Grab(GameObject anchor, GameObject item, OVRInput.Controller controller)
    {
        // Putting the item on the anchor brings it into the hand's sphere. The frame step before
        // the grip lets the hand register it as a candidate; closing the grip first would take
        // nothing, as GripGrabsOnlyACandidateAndReleasesBelowTheLowerThreshold shows.
        item.transform.position = anchor.transform.position;
        Frames();
        OVRInput.SetAxis(Grip, controller, 1f);
        Frames();
    }

    /// <summary>A firearm in the scene: barrel pointing forward, ammo, animator, bullet, flash and casing prefabs.</summary>
    private static T Gun<T>(int id, int rounds) where T : FireWeaponGrabbable
    {
        // The body is kinematic so it stays where placed until a hand takes it; its IdObject ID is
        // what InputManager reports for the holding hand and what the shot tests vary between 23
        // and 24.
        GameObject go = Make("Gun" + id);
        go.AddComponent<Rigidbody>().isKinematic = true;
        go.AddComponent<IdObject>().ID = id;
        Box(go, 0.1f);
        // TotalBullet starts at the given rounds; the trigger test expects 7 to fall to 6 after
        // one shot, and the empty-gun row starts at 0.
        go.AddComponent<Ammo_Manager>().TotalBullet = rounds;
        T gun = go.AddComponent<T>();
        gun.ObjectOffset = Make("Offset", go);
        gun.SpeedLerp = 10;
        // Pose 3 is the resting pose; the trigger test expects StatePose and the hand's candidate
        // pose to read 30 while firing and 3 again after EndFireSniper.
        gun.Pose = 3;
        gun.anim = go.AddComponent<Animator>();
        // The barrel sits 0.3 ahead of the body; turning it 90° about x maps its local up axis
        // onto the gun's forward. One transform serves as bullet, muzzle-flash and casing spawn
        // point.
        Transform barrel = Make("Barrel", go, new Vector3(0, 0, 0.3f)).transform;
        barrel.localRotation = Quaternion.Euler(90, 0, 0);
        gun.bulletInstantiate = gun.muzzleInstantiate = gun.EjecBullet = barrel;
        // Prefab names matter, because tests look up the spawned copies as Bullet(Clone),
        // Flash(Clone), Casing(Clone) and BloodFX(Clone).
        GameObject bullet = EngineHost.Prefab("Bullet", typeof(Rigidbody), typeof(Bullet));
        Box(bullet, 0.02f);
        Set(bullet.GetComponent<Bullet>(), "hitFX", EngineHost.Prefab("HitFX"));
        Set(bullet.GetComponent<Bullet>(), "hitBloodFX", EngineHost.Prefab("BloodFX"));
        gun.bullet = bullet;
        gun.muzzleFlash = EngineHost.Prefab("Flash");
        gun.Eject = EngineHost.Prefab("Casing");
        // With damageBullet 40 the trigger test expects the enemy's life to read 60 after one hit.
        gun.damageBullet = 40;
        // Tests fire by calling FireSniper and EndFireSniper on this child's script.
        Make("ShootAnim", go).AddComponent<ShootSniperAnimScript>();
        return gun;
    }

    [Fact]
    public void HandGrabsHoldsAndThrowsAnItem()
    {
        GameScene scene = Build();
        // A scene copy of the item prefab with ID 17, the ID InputManager must report while the
        // right hand holds it.
        GameObject item = Object.Instantiate(Item("Can", 17));
        // Offset child raised by 0.05; once held, the item's local position is expected to mirror
        // it at (0, -0.05, 0), which puts the offset point on the hand.
        item.GetComponent<BaseGrabbable>().ObjectOffset.transform.localPosition = new Vector3(0, 0.05f, 0);
        FinalHandScript hand = Hand(scene.RightHand);

        Grab(scene.RightHand, item, R);
        // Two seconds let the item settle into the hand; the position check allows 0.001 of error.
        Seconds(2);
        Assert.True(hand.HoldItem);
        Assert.Same(hand.transform, item.transform.parent);
        Assert.Equal(17, InputManager.Instance.HandRightID);
        Assert.True(item.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Vector3.Distance(new Vector3(0, -0.05f, 0), item.transform.localPosition) < 0.001f);

        // Controller velocity is set before the grip opens, so the release hands (0,0,3) to the
        // rigidbody. Half a second at 3 m/s should then carry the item more than 1 m along z.
        OVRInput.SetVelocity(R, new Vector3(0, 0, 3), Vector3.zero);
        OVRInput.SetAxis(Grip, R, 0f);
        Frames();
        Assert.False(hand.HoldItem);
        Assert.Null(item.transform.parent);
        Assert.Equal(0, InputManager.Instance.HandRightID);
        Assert.Equal(new Vector3(0, 0, 3), item.GetComponent<Rigidbody>().velocity);
        float z = item.transform.position.z;
        Seconds(0.5f);
        Assert.True(item.transform.position.z > z + 1f);
    }

    [Fact]
    public void TriggerShotHitsAnEnemyOffTheAxesAndCountsTheRound()
    {
        GameScene scene = Build();
        FireWeaponGrabbable gun = Gun<FireWeaponGrabbable>(23, 7);
        FinalHandScript hand = Hand(scene.RightHand);
        Grab(scene.RightHand, gun.gameObject, R);
        Seconds(1);
        // The hand is turned 40° about y and the enemy placed 6 m along the hand's forward and 1.2
        // m lower, so the shot must follow the hand's aim, not a world axis.
        scene.RightHand.transform.rotation = Quaternion.Euler(0, 40, 0);
        GameObject goule = Goule("Target", scene.RightHand.transform.position + scene.RightHand.transform.forward * 6 + Vector3.down * 1.2f);

        OVRInput.SetAxis(Index, R, 0.3f); // pressed, short of firing
        Frames(3);
        // Even a partial press puts the hand in the firing pose 30, though no shot is made.
        Assert.Equal(30, hand.CurrentCandidatePose);
        OVRInput.SetAxis(Index, R, 1f);
        Frames(2);
        Assert.Equal(30, gun.StatePose);
        Assert.Equal(30, hand.CurrentCandidatePose);

        // The flash, both sound events, the round used and the ejected casing are checked right
        // after FireSniper; rumble and the hit are checked two frames later.
        gun.GetComponentInChildren<ShootSniperAnimScript>().FireSniper();
        Assert.NotNull(GameObject.Find("Flash(Clone)"));
        Assert.Equal(6, gun.GetComponent<Ammo_Manager>().TotalBullet);
        Assert.Contains("event:/ShotGunStandar", FMODUnity.RuntimeManager.Started);
        Assert.Contains("event:/Ejectwav", FMODUnity.RuntimeManager.Started);
        Assert.NotNull(GameObject.Find("Casing(Clone)"));
        Frames(2);
        // Full-strength vibration (1,1) on the right controller after the shot.
        Assert.Equal((1f, 1f), OVRInput.GetVibration(R));
        Assert.Equal(60f, goule.GetComponent<Goule>().life);
        // The blood effect must lie within 0.5 of the point 1.2 above the enemy's origin, which is
        // the hand position plus 6 m along its forward, where the aim line meets the enemy.
        Assert.True(Vector3.Distance(goule.transform.position + Vector3.up * 1.2f, GameObject.Find("BloodFX(Clone)").transform.position) < 0.5f);

        OVRInput.SetAxis(Index, R, 0f);
        // EndFireSniper returns gun and hand to pose 3, and the animator's TotalAmmo then mirrors
        // the 6 rounds left in Ammo_Manager.
        gun.GetComponentInChildren<ShootSniperAnimScript>().EndFireSniper();
        Assert.Equal(3, gun.StatePose);
        Assert.Equal(3, hand.CurrentCandidatePose);
        Assert.Equal(6, gun.anim.GetInteger("TotalAmmo"));
    }

    /// <summary>A sniper (ID 24) with its second grip (ID 25), chamber and bolt.</summary>
    private static SniperGrab Sniper(int rounds)
    {
        // A Gun with ID 24 plus three children: a second grip 0.4 ahead, a chamber 0.15 above and
        // a bolt 0.25 below, each with a small box.
        SniperGrab sniper = Gun<SniperGrab>(24, rounds);
        GameObject grip = Make("Grip", sniper.gameObject, new Vector3(0, 0, 0.4f));
        grip.AddComponent<Rigidbody>().isKinematic = true;
        grip.AddComponent<IdObject>().ID = 25;
        Box(grip, 0.04f);
        // TargetLookAt sits 5 ahead on the rifle; the second-grip test finds it by the name Target
        // and expects the left hand to face it.
        SecoundGrab second = grip.AddComponent<SecoundGrab>();
        Set(second, "CollectibleOffset", Make("GripOffset", grip));
        Set(second, "TargetLookAt", Make("Target", sniper.gameObject, new Vector3(0, 0, 5)));
        // HandOffset2 is the grip object that tests pass to Grab for the left hand.
        sniper.HandOffset2 = grip;
        GameObject chamber = Make("Chamber", sniper.gameObject, new Vector3(0, 0.15f, 0));
        Box(chamber, 0.04f).isTrigger = true;
        // Set returns the component it was given, so the chamber script can also be handed to the
        // bolt below.
        ChamberBulletSniper breech = Set(chamber.AddComponent<ChamberBulletSniper>(), "gun", sniper);
        Set(breech, "EnPosLoader", Make("LoaderPos", chamber));
        Set(breech, "MaxAmmo", 5);
        GameObject bolt = Make("Bolt", sniper.gameObject, new Vector3(0, -0.25f, 0));
        Box(bolt, 0.04f).isTrigger = true;
        SinperCulasseScript culasse = bolt.AddComponent<SinperCulasseScript>();
        // OffsetLimit 0.1 is where the bolt stops: the loading test drags the hand 0.2 along x and
        // expects the bolt's local x to end at 0.1.
        culasse.OffsetLimit = 0.1f;
        Set(culasse, "chamber", breech);
        Set(culasse, "EjectFX", EngineHost.Prefab("EjectFX"));
        Set(culasse, "Eject", Make("EjectPort", bolt));
        Set(culasse, "LoaderChanber", Make("Loader", bolt));
        return sniper;
    }

    private static GameObject Round()
    {
        // A sniper round tagged BulletSniper with ID 11; the loading test expects HandLeftID 11
        // once the left hand takes one from the slot.
        GameObject round = EngineHost.Prefab("Round", typeof(Rigidbody), typeof(IdObject), typeof(BulletSniperScript));
        round.tag = "BulletSniper";
        round.GetComponent<IdObject>().ID = 11;
        round.GetComponent<BulletSniperScript>().box1 = Box(round, 0.02f);
        return round;
    }

    [Fact]
    public void SniperIsLoadedFromTheSlotFiredAndItsBoltEjectsTheCasing()
    {
        GameScene scene = Build();
        Frames();
        // Two rounds in stock, so loading one should leave 1.
        scene.Inventory.AddAmmo("SniperBullet", 2);
        SniperGrab sniper = Sniper(0);
        Ammo_Manager ammo = sniper.GetComponent<Ammo_Manager>();
        ChamberBulletSniper chamber = sniper.GetComponentInChildren<ChamberBulletSniper>();
        // The slot is parented to the player; after a second with the sniper held, it is expected
        // to hold exactly one round as a child.
        GameObject slot = Make("MunSlot", scene.Player, new Vector3(-0.3f, 0.8f, 0.3f));
        Set(slot.AddComponent<MunSlot>(), "BalleSniper", Round());
        Grab(scene.RightHand, sniper.gameObject, R);
        Seconds(1);
        Assert.Equal(1, slot.transform.childCount);

        Grab(scene.LeftHand, slot.transform.GetChild(0).gameObject, L);
        Assert.Equal(11, InputManager.Instance.HandLeftID);
        // Carrying the held round onto the chamber loads it: the hand lets go, the chamber locks,
        // the gun gets 1 round and the stock drops from 2 to 1.
        scene.LeftHand.transform.position = chamber.transform.position;
        Frames(2);
        Assert.False(Hand(scene.LeftHand).HoldItem);
        Assert.True(chamber.IsLock);
        Assert.Equal(1, ammo.TotalBullet);
        Assert.Equal(1, scene.Inventory.StockAmmo()["SniperBullet"]);
        Assert.Contains("event:/SniperReload", FMODUnity.RuntimeManager.Started);

        // The hand is moved clear of chamber and bolt before firing; after the shot
        // ammo.emptyBullet is expected to be set.
        scene.LeftHand.transform.position = new Vector3(-0.3f, 1.2f, 0.3f);
        Frames();
        sniper.GetComponentInChildren<ShootSniperAnimScript>().FireSniper();
        Assert.Contains("event:/SniperShot", FMODUnity.RuntimeManager.Started);
        Assert.True(ammo.emptyBullet);

        GameObject bolt = sniper.GetComponentInChildren<SinperCulasseScript>().gameObject;
        // Four steps of 0.05 along x pull the bolt 0.2 in total, past its 0.1 limit. Afterwards
        // the chamber holds no IdObject, the eject sound has started and emptyBullet is cleared.
        scene.LeftHand.transform.position = bolt.transform.position;
        Frames(2);
        for (int i = 0; i < 4; i++)
        {
            scene.LeftHand.transform.position += new Vector3(0.05f, 0, 0);
            Frames();
        }
        Assert.Equal(0.1f, bolt.transform.localPosition.x, 4);
        Assert.True(GameObject.Find("Loader") != null);
        Assert.Null(chamber.GetComponentInChildren<IdObject>());
        Assert.Contains("event:/EjectSnipe", FMODUnity.RuntimeManager.Started);
        Assert.False(ammo.emptyBullet);
    }

    [Fact]
    public void MunSlotHoldsAMagazineForThePistolWhichIsGrabbedWhereItIs()
    {
        GameScene scene = Build();
        Frames();
        // One 9mm in stock with the empty pistol (ID 23) in hand is expected to make the slot show
        // a kinematic copy of the magazine as its first child.
        scene.Inventory.AddAmmo("9mm", 1);
        GameObject mag = EngineHost.Prefab("Mag", typeof(Rigidbody), typeof(IdObject), typeof(MagazineGrabScript));
        Box(mag, 0.05f);
        GameObject slot = Make("MunSlot", scene.Player, new Vector3(-0.3f, 0.8f, 0.3f));
        Set(slot.AddComponent<MunSlot>(), "ChargeurGun", mag);
        Grab(scene.RightHand, Gun<FireWeaponGrabbable>(23, 0).gameObject, R);
        Frames();
        Transform clone = slot.transform.GetChild(0);
        Assert.True(clone.GetComponent<Rigidbody>().isKinematic);

        // The clone is placed 0.05 off the left hand before the grip closes; after the grab it
        // keeps that 0.05 local x, so the hand takes it where it is and does not snap it.
        clone.position = scene.LeftHand.transform.position + new Vector3(0.05f, 0, 0);
        Frames();
        OVRInput.SetAxis(Grip, L, 1f);
        Frames(5);
        Assert.Same(Hand(scene.LeftHand).transform, clone.parent);
        Assert.Equal(0.05f, clone.localPosition.x, 4);
    }

    [Fact]
    public void GripGrabsOnlyACandidateAndReleasesBelowTheLowerThreshold()
    {
        GameScene scene = Build();
        // The item starts at (5,0,5), out of reach, so a 0.6 grip takes nothing.
        GameObject item = Object.Instantiate(Item("Can", 17), new Vector3(5, 0, 5), Quaternion.identity);
        FinalHandScript hand = Hand(scene.RightHand);
        Frames();
        OVRInput.SetAxis(Grip, R, 0.6f);
        Frames();
        Assert.False(hand.HoldItem);
        OVRInput.SetAxis(Grip, R, 0f);
        item.transform.position = scene.RightHand.transform.position;
        Frames();
        // With the item in reach, the grip goes 0.5, 0.6, 0.4, 0.3. At 0.5 it is below the grab
        // threshold; 0.6 takes the item; 0.4 is still above the release threshold, so it stays
        // held; 0.3 lets go.
        foreach (float grip in new[] { 0.5f, 0.6f, 0.4f, 0.3f })
        {
            OVRInput.SetAxis(Grip, R, grip);
            Frames();
            Assert.Equal(grip == 0.6f || grip == 0.4f, hand.HoldItem);
        }
    }

    [Fact]
    public void ReleasedOrDroppedItemGoesBackToItsStartParent()
    {
        GameScene scene = Build();
        // The shelf sits at the right hand, so the item starts in reach and parented to it.
        GameObject shelf = Make("Shelf", null, scene.RightHand.transform.position);
        BaseGrabbable item = Object.Instantiate(Item("Can", 17), shelf.transform).GetComponent<BaseGrabbable>();
        Grab(scene.RightHand, item.gameObject, R);
        OVRInput.SetAxis(Grip, R, 0f);
        Frames();
        // On release the item goes back under the shelf, not to the scene root.
        Assert.Same(shelf.transform, item.transform.parent);

        Grab(scene.LeftHand, item.gameObject, L);
        Assert.Equal(17, InputManager.Instance.HandLeftID);
        // DropOther runs with HandOffset set to the left hand's object. It is expected to free
        // that hand, clear its ID, restore the shelf parent and null HandOffset.
        item.HandOffset = Hand(scene.LeftHand).gameObject;
        item.DropOther();
        Assert.False(Hand(scene.LeftHand).HoldItem);
        Assert.Equal(0, InputManager.Instance.HandLeftID);
        Assert.Same(shelf.transform, item.transform.parent);
        Assert.Null(item.HandOffset);
    }

    [Theory]
    [InlineData(typeof(CollectibleScript), "CollectibleOffset")]
    [InlineData(typeof(MeleWeapon), "WeaponOffset")]
    [InlineData(typeof(BulletSniperScript), null)]
    public void OlderHandCatchesAndDropsThroughTheItemFlags(System.Type type, string offsetField)
    {
        // Each row puts a different item script under the old hand. An offset child at 0.05 should
        // leave the held item at local y -0.05; BulletSniperScript gets no offset child and stays
        // at 0.
        HouseMadeGrab hand = OldHand();
        GameObject item = OldItem(hand, type, offsetField, 0.05f);
        Frames();
        OVRInput.SetAxis(Grip, R, 1f);
        Frames(2);
        Assert.Same(hand.transform, item.transform.parent);
        Assert.True(item.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(offsetField != null ? -0.05f : 0f, item.transform.localPosition.y, 4);

        // Opening the grip unparents the item and makes its body dynamic again.
        OVRInput.SetAxis(Grip, R, 0f);
        Frames(2);
        Assert.Null(item.transform.parent);
        Assert.False(item.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void OlderHandSkipsAVanishedItemAndTakesNoSecondWhileHolding()
    {
        HouseMadeGrab hand = OldHand();
        // gone is in reach for a frame and is then destroyed, yet the grip must still take an
        // item.
        GameObject gone = OldItem(hand, typeof(CollectibleScript), "CollectibleOffset", 0);
        GameObject held = OldItem(hand, typeof(CollectibleScript), "CollectibleOffset", 1); // held a metre below, out of the hand's reach
        GameObject near = OldItem(hand, typeof(CollectibleScript), "CollectibleOffset", 0);
        Frames();
        Object.Destroy(gone);
        Frames();
        OVRInput.SetAxis(Grip, R, 1f);
        Frames(2);
        // The hand ends up with held, not near.
        Assert.Same(held, hand.ItemInHand);
        OVRInput.SetAxis(Grip, R, 0.45f); // eased, short of letting go
        Frames();
        // Closing again while still holding must not pick up near as well.
        OVRInput.SetAxis(Grip, R, 1f);
        Frames(2);
        Assert.Same(held, hand.ItemInHand);
        Assert.False(near.GetComponent<IGrabbable>().IsInHand);
    }

    /// <summary>The older grab script on a hand of its own, with its offset child.</summary>
    private static HouseMadeGrab OldHand()
    {
        GameScene scene = Build();
        // The old hand gets a scene of its own and sits under the player at (3,1,3). It is driven
        // by the right controller through m_controller, and its trigger sphere is what items enter
        // to come into reach.
        GameObject hand = Make("OldHand", scene.Player, new Vector3(3, 1, 3));
        Make("OldHandOffset", hand);
        hand.AddComponent<SphereCollider>().isTrigger = true;
        return Set(hand.AddComponent<HouseMadeGrab>(), "m_controller", R);
    }

    /// <summary>An item in the old hand's reach, its script's offset child (if any) that high.</summary>
    private static GameObject OldItem(HouseMadeGrab hand, System.Type type, string offsetField, float offset)
    {
        // Items are made at the hand's position, kinematic, with ID 33 and a 0.1 box;
        // AddComponent(type) lets one helper build each script kind.
        GameObject item = Make("Old", null, hand.transform.position);
        item.AddComponent<Rigidbody>().isKinematic = true;
        item.AddComponent<IdObject>().ID = 33;
        Box(item, 0.1f);
        Component script = item.AddComponent(type);
        // The offset child sits offset units up: 0.05 gives the -0.05 held local y, and 1 moves
        // the hold point a metre.
        if (offsetField != null) Set(script, offsetField, Make("Offset", item, new Vector3(0, offset, 0)));
        return item;
    }

    [Theory]
    [InlineData(23, true, 2, "event:/SilenceGun", 0)]
    [InlineData(24, false, 2, "event:/SniperShot", 1)]
    [InlineData(24, true, 2, "event:/SilenceGun", 1)]
    [InlineData(23, false, 0, "event:/Emptygun", 0)]
    public void ShotSoundAndRoundsFollowSilencerSniperAndEmptyGun(int id, bool silenced, int rounds, string sound, int left)
    {
        // Two FireWeaponEffect calls per row. With 2 rounds the pistol (23) ends at 0 and the
        // sniper (24) at 1, so the sniper spends only one. With 0 rounds the empty sound plays and
        // no bullet appears. HaveSilence swaps the sound for both IDs.
        Build();
        FireWeaponGrabbable gun = Gun<FireWeaponGrabbable>(id, rounds);
        gun.HaveSilence = silenced;
        Frames();
        // Cleared after the first frame, so index 0 is the first sound of these shots.
        FMODUnity.RuntimeManager.Started.Clear();
        gun.FireWeaponEffect();
        gun.FireWeaponEffect();
        Assert.Equal(sound, FMODUnity.RuntimeManager.Started[0]);
        Assert.Equal(left, gun.GetComponent<Ammo_Manager>().TotalBullet);
        Assert.Equal(rounds > 0, GameObject.Find("Bullet(Clone)") != null);
    }

    [Fact]
    public void SecondGripAimsTheHandsAlongTheRifle()
    {
        GameScene scene = Build();
        // Sniper with one round: the right hand holds the body, the left hand the second grip (ID
        // 25).
        SniperGrab sniper = Sniper(1);
        Grab(scene.RightHand, sniper.gameObject, R);
        Frames(3);
        Grab(scene.LeftHand, sniper.HandOffset2, L);
        Frames(3);
        Assert.Equal(25, InputManager.Instance.HandLeftID);
        Transform right = Hand(scene.RightHand).transform, left = Hand(scene.LeftHand).transform;
        // A dot product above 0.999 means within about 2.6°: the right hand faces the left anchor,
        // and the left hand faces the Target 5 ahead on the rifle.
        Assert.True(Vector3.Dot(right.forward, (scene.LeftHand.transform.position - right.position).normalized) > 0.999f);
        Assert.True(Vector3.Dot(left.forward, (GameObject.Find("Target").transform.position - left.position).normalized) > 0.999f);
    }

    [Theory]
    [InlineData(39, 0, false)]
    [InlineData(310, 1, true)]
    [InlineData(311, 2, false)]
    public void HelperShowsTheGuideOfTheAttachmentAndSnapsIt(int id, int guide, bool silenced)
    {
        // IDs 39, 310 and 311 pick guides 0, 1 and 2 (scope, silencer, cut); only the silencer row
        // expects HaveSilence.
        GameScene scene = Build();
        FireWeaponGrabbable gun = Gun<FireWeaponGrabbable>(24, 1);
        GameObject helper = Make("Helper", gun.gameObject);
        var guides = new GameObject[3];
        // All three guides share one spot 0.3 above the helper, so only their active state tells
        // which attachment is shown.
        for (int i = 0; i < 3; i++) guides[i] = Make("Guide" + i, helper, new Vector3(0, 0.3f, 0));
        HelperSniperScript script = helper.AddComponent<HelperSniperScript>();
        Set(script, "ScopeshowObject", guides[0]);
        Set(script, "SilencerShowObject", guides[1]);
        Set(script, "CutShowObject", guides[2]);
        GameObject part = Object.Instantiate(Item("Part", id));
        Grab(scene.RightHand, gun.gameObject, R);
        Grab(scene.LeftHand, part, L);
        // Holding the gun and the part shows only the guide that matches the part.
        for (int i = 0; i < 3; i++) Assert.Equal(i == guide, guides[i].activeSelf);

        // Bringing the hand to the guide snaps the part: the hand lets go and the part is parented
        // under the helper at the guide's exact position.
        scene.LeftHand.transform.position = guides[guide].transform.position;
        Frames();
        Assert.False(Hand(scene.LeftHand).HoldItem);
        Assert.Same(helper.transform, part.transform.parent);
        Assert.Equal(guides[guide].transform.position, part.transform.position);
        Assert.Equal(silenced, gun.HaveSilence);
    }

    [Theory]
    [InlineData(23, "5  \n / \n  7")]
    [InlineData(24, "5  \n / \n  1")]
    public void AmmoInfoShowsStockAndTheRoundsOfTheWeaponInHand(int id, string inHand)
    {
        GameScene scene = Build();
        Frames();
        // Stocks of 4 and 2 should show as "4" and "2" before anything is held, with dashes in the
        // in-hand text.
        scene.Inventory.AddAmmo("9mm", 4);
        scene.Inventory.AddAmmo("SniperBullet", 2);
        GameObject panel = Make("AmmoInfo", Hand(scene.RightHand).gameObject);
        AmmoInfo info = panel.AddComponent<AmmoInfo>();
        var texts = new UnityEngine.UI.Text[3];
        for (int i = 0; i < 3; i++) texts[i] = Make("Text" + i, panel).AddComponent<UnityEngine.UI.Text>();
        Set(info, "AmmoGun", texts[0]);
        Set(info, "AmmoSniper", texts[1]);
        Set(info, "AmmoInHand", texts[2]);
        Frames();
        Assert.Equal(new[] { "4", "2", "-  \n / \n  -" }, System.Array.ConvertAll(texts, t => t.text));
        // After a gun with 5 rounds is grabbed, the third text follows the weapon in hand, and its
        // expected string differs by ID.
        Grab(scene.RightHand, Gun<FireWeaponGrabbable>(id, 5).gameObject, R);
        Assert.Equal(inHand, texts[2].text);
    }
}
