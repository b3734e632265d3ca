/*
 * Drives story, intro, airlock, audio, view and level-spawning behaviours either through the full
 * scene from GameScene.Build or through a small scene made inside EngineHost.LoadScene, then
 * advances frames and checks the state that results. The helpers below work on state that the base
 * class resets before each test: the list of started FMOD event paths and the controller axes.
 * Trigger builds trigger volumes, and Grab imitates a right-hand pickup. Spawner tests call Init
 * themselves so the placement can be read at once. Frame counts are picked against the fixed 1/60
 * s step, so 60 frames make one second.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Story, intro, airlocks, sound, view helpers and level dressing.</summary>
public class StoryWorldTests : SceneTest
{
    /// <summary>
    /// The live list of every event path started so far; it fills as frames run, so reading it
    /// later shows sounds started since.
    /// </summary>
    private static List<string> Sounds => FMODUnity.RuntimeManager.Started;

    /// <summary>
    /// Counts exact matches rather than checking presence, so a sound started twice gives 2 and
    /// fails the "played once" assertions.
    /// </summary>
    private static int Played(string path) => Sounds.Count(s => s == path);

    /// <summary>
    /// Makes a trigger volume: a box collider of the given size with isTrigger set, tagged
    /// "Untagged" unless a tag such as "Sas" or "Accessor" is passed.
    /// </summary>
    private static GameObject Trigger(string name, Vector3 at, Vector3 size, string tag = "Untagged")
    {
        GameObject go = GameScene.Make(name, null, at);
        go.tag = tag;
        GameScene.Box(go, size).isTrigger = true;
        return go;
    }

    /// <summary>Brings the item into the right hand and closes the grip.</summary>
    private static void Grab(GameScene scene, GameObject item)
    {
        // The item sits at the hand for two frames before the grip value changes, so the overlap
        // is in place before the trigger closes. The grip axis is left at 1 afterwards; the base
        // class clears it before the next test.
        item.transform.position = scene.RightHand.transform.position;
        Frames(2);
        OVRInput.SetAxis(OVRInput.Axis1D.PrimaryHandTrigger, OVRInput.Controller.RTouch, 1f);
        Frames(2);
    }

    /// <summary>
    /// Grabbing Cassette0 plays Tape0 exactly once, counts one cassette, shows its subtitle and
    /// places Cassette1. It also respawns loot: spot 0 gets a new item in place of the old one.
    /// Each later U press adds one more cassette, and the next tape goes into the following slot.
    /// </summary>
    [Fact]
    public void HeldTapePlaysOnceWithSubtitlesAndBringsTheNextTapeAndLoot()
    {
        GameScene scene = GameScene.Build();
        Frames(2);
        // Kept so the test can check later that this item was destroyed and not just moved.
        GameObject oldLoot = scene.Loot.transform.GetChild(0).GetChild(0).gameObject;
        Assert.Equal("Weapon", scene.Loot.transform.GetChild(1).GetChild(0).tag);

        Press(KeyCode.K);
        Grab(scene, scene.Cassette0);
        Frames(30);

        Assert.Equal(1, Played("event:/Audio_TapeEvent/Tape0"));
        Assert.Equal(1, scene.Data.GetNumberCassettes());
        TextMesh text = scene.Subtitles.GetComponentInChildren<TextMesh>();
        Assert.StartsWith("Listen, I know", text.text);
        Assert.StartsWith("Cassette1", scene.Cassettes.transform.GetChild(0).GetChild(0).name);
        Assert.True(oldLoot == null);
        Assert.Equal(1, scene.Loot.transform.GetChild(0).childCount);
        // The weapon's spot is gone; the resources-only spot after it is refilled, not skipped.
        Assert.StartsWith("Resource", scene.Loot.transform.GetChild(1).GetChild(0).name);

        // U raises the cassette count from 1 to 2 and puts Cassette2 under the second cassette
        // slot.
        Press(KeyCode.U);
        Frames();
        Assert.Equal(2, scene.Data.GetNumberCassettes());
        Assert.StartsWith("Cassette2", scene.Cassettes.transform.GetChild(1).GetChild(0).name);
    }

    /// <summary>
    /// The watch is at the origin and objects[0] is at +x, so the arrow yaw is 90. Every other
    /// place lies along (-1,0,1), which is yaw -45, read back as 315. Holding the key switches the
    /// target from the first place to one of those.
    /// </summary>
    [Fact]
    public void WatchArrowPointsAtTheKeyThenTheRoomOnceTheKeyIsHeld()
    {
        GameScene scene = GameScene.Build();
        ScriptWatch watch = GameScene.Make("Watch").AddComponent<ScriptWatch>();
        watch.objects = Enumerable.Range(0, 7).Select(i => GameScene.Make("Place", null, i == 0 ? Vector3.right : new Vector3(-i, 0, i))).ToArray();
        watch.arrowTransform = GameScene.Make("Arrow", watch.gameObject).transform;
        // The key is placed far from the hand, so it can't be picked up before Grab moves it.
        GameObject key = Object.Instantiate(GameScene.Item("Key", 70), new Vector3(5, 0, 5), Quaternion.identity);
        key.AddComponent<ChangeStateGrabed>();
        Frames(2);
        Assert.Equal(90f, watch.arrowTransform.eulerAngles.y, 1);

        Grab(scene, key);
        Assert.Equal(360f - 45f, watch.arrowTransform.eulerAngles.y, 1);
    }

    /// <summary>
    /// The sleep zone and the entrance trigger overlap, so one move of the player fires both. The
    /// zone switches itself off, sets "sleep" on the animator and plays VoiceIamAlone once. Ending
    /// the transition then fires one shotgun sound and shows the cassette and the dead goule.
    /// </summary>
    [Fact]
    public void SleepZoneThenEndOfSleepGivesShotCassetteAndDeadGoule()
    {
        GameScene scene = GameScene.Build();
        GameObject zone = Trigger("SleepZone", new Vector3(0, 1, 8), new Vector3(2, 2, 2));
        zone.AddComponent<TransitionSleep>();
        Trigger("Entrance", new Vector3(0, 1, 8), new Vector3(2, 2, 2)).AddComponent<PlaySoundEntrance>();
        Frames(2);
        // Both must start hidden, so their later activation can only come from the sleep sequence.
        Assert.False(scene.Cassette0.activeSelf || scene.GouleDead.activeSelf);

        scene.Player.transform.position = new Vector3(0, 0, 8);
        Frames(2);
        Assert.False(zone.activeSelf);
        Assert.True(scene.Transition.anim.GetBool("sleep"));
        Assert.Equal(1, Played("event:/VoiceIamAlone"));

        scene.Transition.TransitionEnd();
        Frames(3);
        Assert.Equal(1, Played("event:/ShotGunStandar"));
        Assert.True(scene.Cassette0.activeSelf && scene.GouleDead.activeSelf);
        scene.Data.DestroyBlocus();
        Frames();
        Assert.Null(GameObject.Find("Blocus"));
    }

    /// <summary>
    /// Four U presses leave the end goule hidden and the fifth shows it. After that, K starts the
    /// transition and turns on the credits trigger zone. Teleporting the player into that zone sets
    /// "credits", and LaunchCredits then makes "Credits" the active scene.
    /// </summary>
    [Fact]
    public void FifthTapeBringsTheGouleWhoseDeathLeadsToTheCredits()
    {
        GameScene scene = GameScene.Build();
        SetUpEnd end = scene.Data.GetComponent<SetUpEnd>();
        // Gives the trigger zone a 4-unit trigger box, so the teleported player lands inside it.
        GameScene.Box(end.triggerZone, new Vector3(4, 4, 4)).isTrigger = true;
        end.triggerZone.AddComponent<CreditsLaunch>();
        Frames(2);
        for (int i = 0; i < 4; i++) Press(KeyCode.U);
        Frames();
        Assert.False(scene.GouleEnd.activeSelf);

        Press(KeyCode.U);
        Frames();
        Assert.True(scene.GouleEnd.activeSelf);
        Press(KeyCode.K);
        Frames();
        Assert.True(scene.Transition.anim.GetBool("transition"));
        Assert.True(end.triggerZone.activeSelf);

        scene.Transition.TeleportPlayer();
        scene.Transition.EndTeleportPlayer();
        Frames(2);
        Assert.True(scene.Transition.anim.GetBool("credits"));
        scene.Transition.LaunchCredits();
        Assert.Equal("Credits", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// With transition.time set to 1, the scene is still "Intro" after 54 frames (0.9 s). It is
    /// "Game" after 64 frames (about 1.07 s), so the load waits roughly the configured second.
    /// </summary>
    [Fact]
    public void IntroButtonLoadsTheGameSceneAfterItsDelay()
    {
        IntroLaunch launch = null;
        EngineHost.LoadScene(() =>
        {
            GameObject menu = GameScene.Make("IntroMenu");
            menu.AddComponent<Animator>();
            menu.AddComponent<IntroId>();
            TransitionIntro transition = menu.AddComponent<TransitionIntro>();
            transition.sceneToLoad = "Game";
            transition.time = 1;
            launch = menu.AddComponent<IntroLaunch>();
        });
        // The scene is named "Intro" by hand, so the later switch to "Game" can be seen as a
        // change of name.
        SceneManager.SetActiveSceneName("Intro");
        Frames(2);

        launch.LauchSceneGame();
        Frames(54);
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        Frames(10);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Stepping onto the airlock floor sets playerOnIt. Reaching the accessor then swaps the active
    /// terrain from 0 to 1 and hides door 1's renderer and collider. Only when isPaired is set does
    /// the player move to OtherSas at (60,0,60), where the yaw goes from 0 to 270. Unpaired, the
    /// player stays at (23,0,0) with yaw 0.
    /// </summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AccessorSwapsTerrainsAndOnlyAPairedAirlockTeleports(bool paired)
    {
        GameScene scene = GameScene.Build();
        GameObject[] terrains = { GameScene.Make("Terrain0"), GameScene.Make("Terrain1") };
        // Terrain1 starts off, so the swap can be seen as both flags changing.
        terrains[1].SetActive(false);
        GameScene.Set(GameScene.Make("Terrains").AddComponent<TerrainScript>(), "terrainList", terrains.ToList());
        GameObject sas = Trigger("Sas", new Vector3(20, 1, 0), new Vector3(8, 4, 4), "Sas");
        SasScript sasScript = sas.AddComponent<SasScript>();
        sasScript.isPaired = paired;
        sasScript.indexPairSas = 1;
        SasCollision floor = Trigger("SasFloor", new Vector3(20, 1, 0), new Vector3(8, 4, 4)).AddComponent<SasCollision>();
        Accessor accessor = Trigger("Accessor", new Vector3(23, 1, 0), new Vector3(1, 4, 1), "Accessor").AddComponent<Accessor>();
        accessor.targetTerrain = 1;
        accessor.temp2 = GameScene.Make("OtherSas", null, new Vector3(60, 0, 60));
        accessor.temp2.transform.eulerAngles = new Vector3(0, 90, 0);
        GameObject door = GameScene.Make("SasDoor", null, new Vector3(20, 1, 3));
        door.AddComponent<MeshRenderer>();
        GameScene.Box(door, Vector3.one);
        door.AddComponent<SasDoor>().indexDoor = 1;
        Frames(2);
        Assert.True(door.GetComponent<MeshRenderer>().enabled);

        // (19,0,0) lies inside the 8-wide floor trigger centred at x 20, but outside the accessor
        // box at x 23.
        scene.Player.transform.position = new Vector3(19, 0, 0);
        Frames(2);
        Assert.True(floor.playerOnIt);
        scene.Player.transform.position = new Vector3(23, 0, 0);
        Frames(2);

        Assert.False(terrains[0].activeSelf);
        Assert.True(terrains[1].activeSelf);
        Assert.False(door.GetComponent<MeshRenderer>().enabled || door.GetComponent<BoxCollider>().enabled);
        Vector3 expected = paired ? new Vector3(60, 0, 60) : new Vector3(23, 0, 0);
        Assert.Equal(0f, Vector3.Distance(expected, scene.Player.transform.position), 3);
        Assert.Equal(paired ? 270f : 0f, scene.Player.transform.eulerAngles.y, 1);
    }

    /// <summary>
    /// A step from z 0 to 0.8 starts no footstep, and the step to 1.2 starts WalkPerso once, so the
    /// threshold lies between those distances. The orbiter keeps its radius of 2 around the centre
    /// and is at (0,0,8) after 60 frames in all. Each volume setter writes one bus, and the event
    /// lists empty once their sounds stop.
    /// </summary>
    [Fact]
    public void FootstepsBusesOrbitAndCleanupOfStoppedSounds()
    {
        GameScene scene = GameScene.Build();
        GameObject center = GameScene.Make("Center", null, new Vector3(0, 0, 10));
        GameObject orbiter = GameScene.Make("Orbiter", null, new Vector3(2, 0, 10));
        GameScene.Set(orbiter.AddComponent<TestSoundObject>(), "baseobject", center);
        Frames();
        scene.Player.transform.position = new Vector3(0, 0, 0.8f);
        Frames();
        Assert.Equal(0, Played("event:/WalkPerso"));
        scene.Player.transform.position = new Vector3(0, 0, 1.2f);
        Frames();
        Assert.Equal(1, Played("event:/WalkPerso"));
        Assert.Contains("event:/SoundTest", Sounds);

        // Together with the three earlier frames this makes 60 frames, one second of orbiting.
        Frames(57);
        Assert.Equal(0f, Vector3.Distance(new Vector3(0, 0, 8), orbiter.transform.position), 2);

        SoundManager sound = SoundManager.Instance;
        sound.SetVolumeGeneral(0.8f);
        sound.SetVolumeFX(0.5f);
        sound.SetVolumeAmbiance(0.4f);
        sound.SetVolumeVoix(0.3f);
        // The four setters map in order to the master, Fx, Ambiance and voix buses.
        Assert.Equal(new[] { 0.8f, 0.5f, 0.4f, 0.3f }, new[] { "bus:/Master", "bus:/Master/Fx", "bus:/Master/Ambiance", "bus:/Master/voix" }
            .Select(bus => FMODUnity.RuntimeManager.BusVolumes[bus]));

        // Read by reflection, because the lists aren't public. The test only checks that they
        // drain over 2.5 s.
        var statics = (System.Collections.IList)EngineHost.GetField(sound, "ListStaticInstanceEvent");
        var ambiances = (System.Collections.IList)EngineHost.GetField(sound, "ListAmbianceInstanceEvent");
        Assert.NotEmpty(statics);
        Assert.NotEmpty(ambiances);
        Seconds(2.5f);
        Assert.Empty(statics);
        Assert.Empty(ambiances);
    }

    /// <summary>The game's only observer, SoundEntity, reads a position and drops it, so a counter stands in.</summary>
    private class Counter : Observer { public int Calls; public override void OnNotify() => Calls++; }

    /// <summary>
    /// b is added twice, so the first Notify calls a once and b twice. RemoveObserver takes out a
    /// single entry, so the second Notify still reaches b once. That gives 2 calls for a and 3 for
    /// b.
    /// </summary>
    [Fact]
    public void SubjectNotifiesEachAddedObserverUntilRemoved()
    {
        var subject = new Subject();
        Counter a = GameScene.Make("A").AddComponent<Counter>(), b = GameScene.Make("B").AddComponent<Counter>();
        subject.AddObserver(a);
        subject.AddObserver(b);
        subject.AddObserver(b);
        subject.Notify();
        subject.RemoveObserver(b);
        subject.Notify();
        Assert.Equal((2, 3), (a.Calls, b.Calls));
    }

    /// <summary>
    /// Short form for the engine host's named prefabs used to fill the spawn pools.
    /// </summary>
    private static GameObject Prefab(string name) => EngineHost.Prefab(name);

    /// <summary>
    /// The empty string marks an empty spot, so spots with and without an item compare in one
    /// sequence.
    /// </summary>
    private static string Held(Transform spot) => spot.childCount == 0 ? "" : spot.GetChild(0).name;

    /// <summary>
    /// There are two guns, two melee weapons and one ammo prefab, nbIndex is 5, and the first five
    /// spots allow weapons. Ranged weapons are used up first, then melee, then ammo. The sixth spot
    /// allows nothing, and its old child must be gone after Init, leaving it empty.
    /// </summary>
    [Fact]
    public void WeaponSpotsFallBackFromRangedToMeleeToAmmoAsPoolsDrain()
    {
        SpawnCollectable loot = null;
        EngineHost.LoadScene(() =>
        {
            GameObject pools = GameScene.Make("Pools");
            GameScene.Set(pools.AddComponent<Ammo>(), "ammoList", new List<GameObject> { Prefab("Ammo") });
            Weapon weapon = pools.AddComponent<Weapon>();
            GameScene.Set(weapon, "weaponsDistList", new List<GameObject> { Prefab("Gun"), Prefab("Gun") });
            GameScene.Set(weapon, "weaponsCacList", new List<GameObject> { Prefab("Melee"), Prefab("Melee") });
            // Set returns the component, so the spawner can be configured and kept in one
            // expression.
            loot = GameScene.Set(GameScene.Make("Loot").AddComponent<SpawnCollectable>(), "nbIndex", 5);
            for (int i = 0; i < 6; i++)
            {
                MapSpawnsCollectable spot = GameScene.Make("Spot" + i, loot.gameObject).AddComponent<MapSpawnsCollectable>();
                GameScene.Set(spot, "isWeapon", new[] { i < 5 }); // the last spot allows nothing and holds an old item
            }
            GameScene.Make("Old", loot.transform.GetChild(5).gameObject);
        });
        loot.Init();
        Assert.Equal(new[] { "Gun", "Gun", "Melee", "Melee", "Ammo", "" },
            loot.transform.Cast<Transform>().Select(spot => Held(spot).Replace("(Clone)", "")));
    }

    /// <summary>
    /// The SPECIAL class must still produce ID 5 from GenerateID.
    /// </summary>
    [Fact]
    public void GeneratedIdIsTheClassNumberEvenForAClassWithNoCase()
    {
        IdObject id = GameScene.Make("Item").AddComponent<IdObject>();
        id.Class = IdObject.ClassItem.SPECIAL;
        id.GenerateID();
        Assert.Equal(5, id.ID);
    }

    /// <summary>
    /// Each car spot only takes the kinds it enables. The ambulance-only spot gets the ambulance,
    /// and the spot with pickUp and ford gets one of pick_Up or ford. The spot with no kind stays
    /// empty even though nbIndex is 4. Among four bench spots, only the even, main ones get a
    /// bench, giving 1,0,1,0.
    /// </summary>
    [Fact]
    public void CarsFromAllowedKindsAndWorkbenchesOnTheMainSpots()
    {
        SpawnDecorations cars = null;
        SpawnWorkbench benches = null;
        EngineHost.LoadScene(() =>
        {
            Car car = GameScene.Make("Cars").AddComponent<Car>();
            foreach (string kind in new[] { "pick_Up", "ford", "fordDecapotable", "ambulance" })
                GameScene.Set(car, kind, new List<GameObject> { Prefab(kind) });
            cars = GameScene.Set(GameScene.Make("Decorations").AddComponent<SpawnDecorations>(), "nbIndex", 4);
            foreach (string[] kinds in new[] { new[] { "ambulance" }, new[] { "pickUp", "ford" }, new string[0] })
            {
                MapSpawnsDecorations spot = GameScene.Make("CarSpot", cars.gameObject).AddComponent<MapSpawnsDecorations>();
                foreach (string kind in kinds) GameScene.Set(spot, kind, true);
            }
            GameScene.Set(GameScene.Make("Benches").AddComponent<Workbench>(), "workBenchList", new List<GameObject> { Prefab("Bench") });
            benches = GameScene.Set(GameScene.Make("BenchSpots").AddComponent<SpawnWorkbench>(), "nbIndex", 1);
            for (int i = 0; i < 4; i++)
                GameScene.Set(GameScene.Make("BenchSpot", benches.gameObject).AddComponent<MapSpawnWorkbench>(), "isMainWorkbench", i % 2 == 0);
        });
        cars.Init();
        benches.Init();

        string[] placed = cars.transform.Cast<Transform>().Select(Held).ToArray();
        Assert.StartsWith("ambulance", placed[0]);
        Assert.Contains(placed[1].Replace("(Clone)", ""), new[] { "pick_Up", "ford" });
        Assert.Equal("", placed[2]);
        Assert.Equal(new[] { 1, 0, 1, 0 }, benches.transform.Cast<Transform>().Select(spot => spot.childCount));
    }

    [Fact]
    public void HeadInGeometryShowsTheMaskShakeSettlesAndMeshesTurnInsideOut()
    {
        // One shared asset is used by both head and wall. It stays unflipped after the components
        // run, which shows the normals and winding are changed on a separate mesh.
        var asset = new Mesh { normals = new[] { Vector3.forward, Vector3.up, Vector3.right }, triangles = new[] { 0, 1, 2 } };
        GameObject rig = null, head = null, wall = null;
        MeshRenderer mask = null;
        EngineHost.LoadScene(() =>
        {
            rig = GameScene.Make("Rig");
            head = GameScene.Make("Head", rig, new Vector3(0, 1.7f, 0));
            head.AddComponent<Camera>();
            head.AddComponent<Rigidbody>().isKinematic = true;
            head.AddComponent<SphereCollider>().isTrigger = true;
            head.AddComponent<MeshFilter>().sharedMesh = asset;
            head.AddComponent<CameraManager>();
            mask = GameScene.Make("Mask", head).AddComponent<MeshRenderer>();
            wall = GameScene.Make("Wall", null, new Vector3(0, 1.7f, 3));
            GameScene.Box(wall, Vector3.one);
            wall.AddComponent<MeshFilter>().sharedMesh = asset;
            wall.AddComponent<ReverseNormal>();
        });
        Frames(2);
        Assert.False(mask.enabled);
        foreach (GameObject flipped in new[] { head, wall })
        {
            Mesh mesh = flipped.GetComponent<MeshFilter>().sharedMesh;
            // Each normal is negated, and the first two indices of the triangle are swapped, which
            // turns the faces inside out.
            Assert.Equal(new[] { Vector3.back, Vector3.down, Vector3.left }, mesh.normals);
            Assert.Equal(new[] { 1, 0, 2 }, mesh.triangles);
        }
        Assert.Equal(new[] { 0, 1, 2 }, asset.triangles);

        // The wall at 0.5 from the head overlaps the head's trigger sphere and shows the mask.
        // Moving it back to 3 hides the mask again.
        wall.transform.position = new Vector3(0, 1.7f, 0.5f);
        Frames(2);
        Assert.True(mask.enabled);
        wall.transform.position = new Vector3(0, 1.7f, 3);
        Frames(2);
        Assert.False(mask.enabled);

        // A 0.5 s shake with strength 0.1 offsets the rig by at most 0.1 on each axis. The check
        // after 0.6 s shows the rig returns exactly to zero once the shake ends.
        head.GetComponent<CameraManager>().ShakeCamera(0.5f, 0.1f);
        Frames();
        Vector3 shaken = rig.transform.localPosition;
        Assert.NotEqual(Vector3.zero, shaken);
        Assert.InRange(Mathf.Max(Mathf.Abs(shaken.x), Mathf.Max(Mathf.Abs(shaken.y), Mathf.Abs(shaken.z))), 0f, 0.1f);
        Seconds(0.6f);
        Assert.Equal(Vector3.zero, rig.transform.localPosition);
    }

    /// <summary>
    /// The props sit at eye height, at z 10 ahead, z -10 behind and z 200 far ahead. Only the near
    /// one in front stays on, so both direction and distance decide.
    /// </summary>
    [Fact]
    public void OnlyRenderersInViewAndRangeStayOn()
    {
        GameScene.Build();
        GameScene.Make("Culling").AddComponent<VisibleRender>();
        MeshRenderer[] renderers = new[] { 10f, -10f, 200f }
            .Select(z => GameScene.Make("Prop", null, new Vector3(0, 1.7f, z)).AddComponent<MeshRenderer>()).ToArray();
        Frames(2);
        Assert.Equal(new[] { true, false, false }, renderers.Select(r => r.enabled));
    }

    /// <summary>
    /// The hand's first child is on layer 9, which matches the 1&lt;&lt;9 mask, and the show
    /// distance is 0.6. At (5,1,5) the item stays plain. Near the hand, both renderers swap to one
    /// Glow material each, carrying the albedo under the shader property the test names, and the
    /// description turns on. Grabbing the item brings back the plain material and hides the
    /// description again.
    /// </summary>
    [Fact]
    public void ItemNearTheHandIsHighlightedAndDescribedUntilHeld()
    {
        GameScene scene = GameScene.Build();
        scene.RightHand.transform.GetChild(0).gameObject.layer = 9;
        GameScene.Make("Descriptions").AddComponent<DescriptionManager>().descriptionCamVR = GameObject.Find("CenterEyeAnchor");
        GameObject item = Object.Instantiate(GameScene.Item("Can", 80), new Vector3(5, 1, 5), Quaternion.identity);
        var (albedo, effect) = (new Texture(), new Material { name = "Glow" });
        MeshRenderer mesh = GameScene.Make("Mesh", item).AddComponent<MeshRenderer>();
        SkinnedMeshRenderer skin = GameScene.Make("Skin", item).AddComponent<SkinnedMeshRenderer>();
        mesh.sharedMaterial = skin.sharedMaterial = new Material { mainTexture = albedo };
        FeedBackCollect feedBack = mesh.gameObject.AddComponent<FeedBackCollect>();
        (feedBack.mesh, feedBack.effect, feedBack.mask, feedBack.distanceShow) = (mesh, effect, 1 << 9, 0.6f);
        FeedBackCollectSkinned skinned = skin.gameObject.AddComponent<FeedBackCollectSkinned>();
        (skinned.mesh, skinned.effect, skinned.mask, skinned.distanceShow) = (skin, effect, 1 << 9, 0.6f);
        GameObject label = GameScene.Make("Label", item);
        label.AddComponent<TextMesh>();
        Animator description = label.AddComponent<Animator>();
        GameScene.Set(label.AddComponent<ObjectDescriptionScript>(), "descriptionText", "A tin can");
        Renderer[] renderers = { mesh, skin };
        Frames(2);
        Assert.Equal("A tin can", label.GetComponent<TextMesh>().text);
        Assert.All(renderers, r => Assert.Same(albedo, r.sharedMaterial.mainTexture));
        Assert.False(description.GetBool("descriptionOn"));

        item.transform.position = new Vector3(0.3f, 1.2f, 0.8f);
        Frames(2);
        Assert.All(renderers, r => Assert.StartsWith("Glow", r.sharedMaterial.name));
        Assert.All(renderers, r => Assert.Same(albedo, r.sharedMaterial.GetTexture("Texture2D_759E3FD0")));
        Material[] glows = renderers.Select(r => r.sharedMaterial).ToArray();
        Frames(2);
        // The reference equality shows the highlight material is made once and reused while the
        // item stays near.
        Assert.Equal(glows, renderers.Select(r => r.sharedMaterial)); // no new copy each frame
        Assert.True(description.GetBool("descriptionOn"));
        // The label's forward points back along the item's offset (0.3,0,0.8) in the horizontal
        // plane.
        Vector3 toEye = new Vector3(-0.3f, 0, -0.8f).normalized;
        Assert.Equal(0f, Vector3.Distance(toEye, label.transform.forward), 3);

        Grab(scene, item);
        Assert.All(renderers, r => Assert.Same(albedo, r.sharedMaterial.mainTexture));
        Assert.False(description.GetBool("descriptionOn"));
    }

    /// <summary>
    /// The slot follows its tilted parent's position and yaw but keeps a pitch of 0. After 33
    /// frames (0.55 s) the walker is at x -0.25, mirrored by scale x -1, and shows sprite 4, since
    /// 0.55 × 8 = 4.4. Another 21 frames make 0.9 s, and 7.2 gives sprite 7. SetTransparent(true)
    /// sets queue 3000, alpha 0.05 and no depth write, and false sets queue 2000 with depth write
    /// back on.
    /// </summary>
    [Fact]
    public void SlotStaysLevelSpriteWalksAndMaterialTurnsTransparent()
    {
        GameScene.Build();
        GameObject belt = GameScene.Make("Belt", null, new Vector3(1, 1, 0));
        belt.transform.eulerAngles = new Vector3(30, 45, 0);
        GameObject slot = GameScene.Make("Slot", belt, new Vector3(0, 0.2f, 0));
        slot.AddComponent<PivotSlot>();
        GameObject walker = GameScene.Make("Walker", null, new Vector3(0, 0, 20));
        SpriteRenderer sprite = walker.AddComponent<SpriteRenderer>();
        Sprite[] sprites = Enumerable.Range(0, 8).Select(i => new Sprite()).ToArray();
        GameScene.Set(GameScene.Set(walker.AddComponent<AlchemicalFantasy>(), "sprites", sprites), "spriteRenderer", sprite);
        Frames(33);
        // The local offset of 0.2 up shows as world (1,1.2,0), so it is applied without the
        // parent's 30° pitch.
        Assert.Equal(0f, Vector3.Distance(new Vector3(1, 1.2f, 0), slot.transform.position), 3);
        Assert.Equal(45f, slot.transform.eulerAngles.y, 1);
        Assert.Equal(0f, slot.transform.eulerAngles.x, 1);
        Assert.Equal(-0.25f, walker.transform.position.x, 3);
        Assert.Equal(-1f, walker.transform.localScale.x);
        Assert.Same(sprites[4], sprite.sprite); // 0.55 s of a 1 s cycle over 8 sprites
        Frames(21);
        Assert.Same(sprites[7], sprite.sprite);

        var material = new Material();
        InputManager.Instance.SetTransparent(true, material);
        Assert.Equal((3000, 0.05f, 0), (material.renderQueue, material.color.a, material.GetInt("_ZWrite")));
        InputManager.Instance.SetTransparent(false, material);
        Assert.Equal((2000, 1), (material.renderQueue, material.GetInt("_ZWrite")));
    }
}
