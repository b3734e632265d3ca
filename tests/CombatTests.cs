/*
 * Exercises melee weapons, enemy behaviour and the player's health in a scene built per test,
 * since xUnit makes a new instance of the class for every test. Each test places goules, other
 * enemies, blades or pipes through the private helpers, advances simulated time with Seconds or
 * Frames, then asserts on life, state, NavMeshAgent speed, Animator bools and the FMOD events
 * recorded as started. Enemies are created inside Loaded so their fields are in place while the
 * scene loads. Animation events such as LaunchAttack, PlayAggro, TeleportPlayer and
 * EndTeleportPlayer are called by the tests directly.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>Melee weapons, enemies and the player's health.</summary>
public class CombatTests : SceneTest
{
    private readonly GameScene scene;
    private readonly PlayerStats stats;

    public CombatTests()
    {
        scene = GameScene.Build();
        stats = scene.Player.GetComponent<PlayerStats>();
    }

    // A swung pipe hurts the goule once for the whole contact and leaves a short blood effect.
    [Fact]
    public void SwungPipeHitsGouleOncePerContactWithBlood()
    {
        // Still turns the agent off, so the goule stays at z 6 while the pipe passes into it.
        Goule goule = Still(Goule(new Vector3(0, 0, 6)));
        // A 0.6 by 0.3 by 0.6 box at height 1.5 gives the goule a solid chest at the pipe's
        // height.
        GameScene.Box(GameScene.Make("Chest", goule.gameObject, new Vector3(0, 1.5f, 0)), new Vector3(0.6f, 0.3f, 0.6f));
        // The solid, dynamic pipe starts 1 unit to the left; at 2 units a second it moves about 1
        // unit in half a second and ends at the chest's centre, still in contact.
        MeleeWeapon pipe = Pipe(new Vector3(-1, 1.5f, 6), trigger: false);
        pipe.GetComponent<Rigidbody>().velocity = new Vector3(2, 0, 0);
        Seconds(0.5f);
        // 40 damage from 100 life leaves 60; a second hit during the same contact would have left
        // 20.
        Assert.Equal(60, goule.life);
        Assert.NotNull(GameObject.Find("Blood(Clone)"));
        // Stopping the pipe inside the chest checks that staying in contact deals nothing more and
        // that the blood effect is gone a second later.
        pipe.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Seconds(1);
        Assert.Equal(60, goule.life);
        Assert.Null(GameObject.Find("Blood(Clone)"));
    }

    [Theory]
    [InlineData("U", 60)]     // upgraded: 150 %
    [InlineData("UW", 40)]    // wear first takes the upgrade away
    [InlineData("WW", 20)]    // Very worn: 40 - 40 * 2/4
    [InlineData("WWWWW", 10)] // wear stops at Useless
    [InlineData("WRR", 40)]   // repair stops at None
    public void MeleeDamageFollowsWearAndUpgrade(string steps, float damage)
    {
        Goule goule = Goule(new Vector3(0, 0, 6));
        MeleeWeapon weapon = GameScene.Set(GameScene.Make("Knife").AddComponent<MeleeWeapon>(), "numberMaxDamage", 40f);
        // Steps apply in order; any letter other than U or W repairs. The expected damage is then
        // taken from the goule's 100 life, so for "U" 40 * 1.5 = 60 leaves 40.
        foreach (char step in steps)
        {
            if (step == 'U') weapon.UpgradeWeapon();
            else if (step == 'W') weapon.WearWeapon();
            else weapon.RepairWeapon();
        }
        // DoDamage is called directly, so no collider or movement plays a part here.
        weapon.DoDamage(goule);
        Assert.Equal(100 - damage, goule.life);
    }

    [Fact]
    public void TriggerWeaponHitsAnEntityOnceAcrossItsCollidersUntilItLeaves()
    {
        Goule goule = Still(Goule(new Vector3(0, 0, 6)));
        // The arm box sits exactly where the trigger pipe starts, (0, 1.5, 6.3), so the pipe
        // overlaps the goule through it from the first frame.
        GameScene.Box(GameScene.Make("Arm", goule.gameObject, new Vector3(0, 1.5f, 0.3f)), Vector3.one * 0.3f);
        MeleeWeapon pipe = Pipe(new Vector3(0, 1.5f, 6.3f), trigger: true);
        // Six frames of overlap still cost a single 40, taking life from 100 to 60.
        Frames(6);
        Assert.Equal(60, goule.life);
        // Moving the pipe 3 units away ends the contact, so coming back counts as a new hit and
        // takes life down to 20.
        pipe.transform.position = new Vector3(3, 1.5f, 6);
        Frames(3);
        pipe.transform.position = new Vector3(0, 1.5f, 6.3f);
        Frames(3);
        Assert.Equal(20, goule.life);
    }

    // A goule that sees the player chases it faster and, in reach, attacks (animation event LaunchAttack).
    [Fact]
    public void GouleSeesPlayerChasesAndAttacks()
    {
        // Yaw 180 faces the goule toward -z, where the player stands, 8 units off.
        Goule goule = Goule(new Vector3(0, 0, 8), 180);
        Seconds(0.3f);
        Assert.Equal(Entity.State.Aggro, goule.state);
        // Chasing speed is 2, against the speed of 1 the goule is back at once the target is
        // dropped (see the cadence test).
        Assert.Equal(2, goule.GetComponent<NavMeshAgent>().speed);
        Seconds(3);
        // After three seconds it stands between 0.1 and 2 units from the player, near enough for
        // the attack bool to be set.
        Assert.InRange(goule.transform.position.z, 0.1f, 2);
        Assert.True(goule.GetComponent<Animator>().GetBool("attack"));
        // LaunchAttack is the animation event that lands the blow: player life goes from 100 to 90
        // and the Hurts event starts.
        goule.LaunchAttack();
        Assert.Equal(90, stats.GetLife());
        Assert.Contains("event:/Hurts", FMODUnity.RuntimeManager.Started);
    }

    [Theory]
    [InlineData(0, 8, false)]   // player behind the goule
    [InlineData(180, 20, false)] // beyond viewRadius
    [InlineData(180, 8, true)]  // a wall on the obstacle layer
    public void GouleDoesNotAggroWhatItCannotSee(float yaw, float distance, bool wall)
    {
        // Each case hides the player differently: yaw 0 faces away, distance 20 lies beyond the
        // view radius, and the wall on layer 8 stands midway at z 4.
        Goule goule = Goule(new Vector3(0, 0, distance), yaw);
        if (wall) GameScene.Box(GameScene.Make("Wall", null, new Vector3(0, 1, 4)), new Vector3(4, 3, 0.2f)).gameObject.layer = 8;
        Seconds(1);
        Assert.NotEqual(Entity.State.Aggro, goule.state);
        Assert.Null(goule.targetAggro);
    }

    [Fact]
    public void AttackCadenceWaitsAfterEachBlowAndTargetIsDroppedOutOfRange()
    {
        // At 1.5 units the goule is already in reach, so the attack bool is set within 0.3 s.
        Goule goule = Goule(new Vector3(0, 0, 1.5f), 180);
        Animator anim = goule.GetComponent<Animator>();
        Seconds(0.3f);
        Assert.True(anim.GetBool("attack"));
        goule.LaunchAttack();
        // After a blow the bool stays false for at least 0.5 s and is set again by 1.1 s, which is
        // the wait between blows.
        Seconds(0.5f);
        Assert.False(anim.GetBool("attack"));
        Seconds(0.6f);
        Assert.True(anim.GetBool("attack"));
        // With the player 40 units away the target is dropped: speed falls back to 1 and the state
        // leaves Aggro.
        scene.Player.transform.position = new Vector3(0, 0, -40);
        Seconds(0.3f);
        Assert.Equal(1, goule.GetComponent<NavMeshAgent>().speed);
        Assert.NotEqual(Entity.State.Aggro, goule.state);
    }

    [Fact]
    public void HitsUseTheLastDamagedBodyPartThenKillIntoRagdoll()
    {
        // The head part doubles a hit (dmg 2, height 1.6) and the leg halves it (dmg 0.5, height
        // 0.4).
        Goule goule = Goule(new Vector3(0, 0, 6), 0, ("Head", 2, 1.6f), ("Leg", 0.5f, 0.4f));
        BodyPart[] parts = goule.GetComponentsInChildren<BodyPart>();
        BodyPart head = parts[0], leg = parts[1];
        // Head marks this part so that a hit there is expected to start the HeadShot event exactly
        // once.
        head.gameObject.AddComponent<Head>().body = head;
        // The kinematic body on the leg stands for a ragdoll bone, which death must make
        // non-kinematic.
        Rigidbody bone = leg.gameObject.AddComponent<Rigidbody>();
        bone.isKinematic = true;
        Frames(1);
        ((IDamage)goule).Damage(10, false);
        Frames(1);
        Assert.Equal(Entity.State.Aggro, goule.state); // hit from behind, out of view
        Assert.Equal(3, goule.GetComponent<NavMeshAgent>().speed);
        Still(goule);
        // A blade 0.1 in front of the head overlaps the head's 0.3 trigger box, which makes the
        // head the last damaged part.
        Blade(head.transform.position + new Vector3(0, 0, 0.1f));
        Frames(3);
        ((IDamage)goule).Damage(10, false);
        // 90 - 10 * 2 = 70.
        Assert.Equal(70, goule.life);
        Assert.Single(FMODUnity.RuntimeManager.Started, "event:/HeadShot");
        Blade(leg.transform.position);
        Frames(3);
        ((IDamage)goule).Damage(20, false);
        // The leg is now the last part: 70 - 20 * 0.5 = 60, and the bone stays kinematic while the
        // goule is alive.
        Assert.Equal(60, goule.life);
        Assert.True(bone.isKinematic);
        ((IDamage)goule).Damage(120, false);
        Frames(2);
        Assert.Equal(Entity.State.Dead, goule.state);
        Assert.False(bone.isKinematic);
        Assert.False(goule.GetComponent<Animator>().enabled);
    }

    [Theory]
    [InlineData(typeof(LeftArm), "LArm")]
    [InlineData(typeof(RightArm), "RArm")]
    [InlineData(typeof(LeftLeg), "LLeg")]
    [InlineData(typeof(RightLeg), "RLeg")]
    [InlineData(typeof(MiddleSpine), "LLeg")]
    public void LimbPlaysFrontOrBackHitBySide(Type limb, string trigger)
    {
        // A single part with dmg 1 at height 1 gets the limb component under test, with that part
        // as its only bodyParts entry.
        Goule goule = Goule(new Vector3(0, 0, 6), 0, ("Part", 1, 1));
        BodyPart part = goule.GetComponentInChildren<BodyPart>();
        GameScene.Set(part.gameObject.AddComponent(limb), "bodyParts", new[] { part });
        Animator anim = goule.GetComponent<Animator>();
        // With yaw 0 the goule faces +z, so a blade at +0.1 z hits its front and one at -0.1 z
        // hits its back. MiddleSpine is expected to use the LLeg triggers.
        GameObject front = Blade(part.transform.position + new Vector3(0, 0, 0.1f));
        UntilHit(goule);
        Assert.True(anim.GetBool(trigger + "DamagedF"));
        Assert.False(anim.GetBool(trigger + "DamagedB"));
        // Moving the front blade 1 unit further away ends that contact; three frames later the
        // goule has left Damaged before the back blade arrives.
        front.transform.position += new Vector3(0, 0, 1);
        Frames(3);
        Assert.NotEqual(Entity.State.Damaged, goule.state);
        Blade(part.transform.position - new Vector3(0, 0, 0.1f));
        UntilHit(goule);
        Assert.True(anim.GetBool(trigger + "DamagedB"));
    }

    [Fact]
    public void SpinePlaysOneHitPerWeaponWhileAnotherPartIsUntouched()
    {
        // Both parts are on the MiddleSpine's list, but only the chest is touched, while the belly
        // stays untouched.
        Goule goule = Goule(new Vector3(0, 0, 6), 0, ("Chest", 1, 1.2f), ("Belly", 1, 0.8f));
        BodyPart[] parts = goule.GetComponentsInChildren<BodyPart>();
        GameScene.Set(parts[0].gameObject.AddComponent<MiddleSpine>(), "bodyParts", parts);
        Animator anim = goule.GetComponent<Animator>();
        Blade(parts[0].transform.position + new Vector3(0, 0, 0.1f));
        UntilHit(goule);
        // Two more frames of the same blade on the chest must not set the trigger again.
        anim.ResetTrigger("LLegDamagedF"); // the Animator takes the trigger
        Frames(2);
        Assert.False(anim.GetBool("LLegDamagedF"));
    }

    [Theory]
    [InlineData(typeof(Goule))]
    [InlineData(typeof(Cuirasse))]
    public void WandererWalksToRandomPointsOnTheGroundWithinItsRadius(Type type)
    {
        // Yaw 0 turns the mob away from the player, so it only wanders.
        Entity mob = Enemy(type, new Vector3(0, 0, 10), 0);
        // Enemy gives wanderTime 3 and radiusWalking 5 where the type has them. In 4.5 s the mob
        // should move between 0.1 and 5 units across the ground and stay at height 0.
        Seconds(4.5f);
        Vector3 moved = mob.transform.position - new Vector3(0, 0, 10);
        Assert.InRange(new Vector2(moved.x, moved.z).magnitude, 0.1f, 5);
        Assert.Equal(0, moved.y);
    }

    [Theory]
    [InlineData(typeof(GouleElec))]
    [InlineData(typeof(GouleGas))]
    [InlineData(typeof(GouleRad))]
    public void PatrollerWalksToItsPointThenIdlesAndGrunts(Type type)
    {
        // The point 6 units ahead is stored in positions. The test expects the mob to be Idle by 4
        // s and standing exactly on z 16 by 6.5 s, having grunted.
        Entity mob = Enemy(type, new Vector3(0, 0, 10), 0, GameScene.Make("Point", null, new Vector3(0, 0, 16)));
        Seconds(4);
        Assert.Equal(Entity.State.Idle, mob.state);
        Seconds(2.5f);
        Assert.Equal(new Vector3(0, 0, 16), mob.transform.position);
        Assert.Contains("event:/GouleGruntRandom", FMODUnity.RuntimeManager.Started);
    }

    [Fact]
    public void CuirasseChasesOnlyAfterItsScream()
    {
        // Facing the player 8 units away, the cuirasse has not moved after a second, because it
        // waits for its scream.
        Entity cuirasse = Enemy(typeof(Cuirasse), new Vector3(0, 0, 8), 180);
        Seconds(1);
        Assert.Equal(8, cuirasse.transform.position.z);
        // PlayAggro is the scream's animation event; one second after it, the chase has brought
        // the cuirasse from z 8 to between 5 and 7.5.
        cuirasse.PlayAggro();
        Assert.Contains("event:/GouleScreamRandom", FMODUnity.RuntimeManager.Started);
        Seconds(1);
        Assert.InRange(cuirasse.transform.position.z, 5, 7.5f);
    }

    [Fact]
    public void TrollChasesThePlayerUntilOutOfRange()
    {
        // The troll needs no scream: within a second it has moved from z 8 to between 6 and 7.5.
        Entity troll = Enemy(typeof(Troll), new Vector3(0, 0, 8), 180);
        Seconds(1);
        Assert.InRange(troll.transform.position.z, 6, 7.5f);
        // From z of about 6.5 to -40 is some 46 units, beyond the distanceStopAggro of 30 that
        // Enemy sets, so the troll goes Idle at speed 1.
        scene.Player.transform.position = new Vector3(0, 0, -40);
        Seconds(0.5f);
        Assert.Equal(Entity.State.Idle, troll.state);
        Assert.Equal(1, troll.GetComponent<NavMeshAgent>().speed);
    }

    [Fact]
    public void DontLookAIWalksToItsPointAndAggroesOnlyFromAHeldGaze()
    {
        // The point at z 8 lies 2 units toward the player, and timeIdle is cut to 1 s.
        Entity mob = Enemy(typeof(DontLookAI), new Vector3(0, 0, 10), 180, GameScene.Make("Point", null, new Vector3(0, 0, 8)));
        GameScene.Set(mob, "timeIdle", 1f);
        // Turned by 180, the player looks toward -z, away from the mob, so the mob's approach does
        // not aggro it.
        scene.Player.transform.rotation = Quaternion.Euler(0, 180, 0);
        Seconds(1);
        Assert.Equal(Entity.State.Walk, mob.state); // still on its way to the point
        Seconds(2);
        Assert.NotEqual(Entity.State.Aggro, mob.state);
        // Looking back at the mob for four seconds makes it aggro and close to z 6.5 or less.
        scene.Player.transform.rotation = Quaternion.identity;
        Seconds(4);
        Assert.Equal(Entity.State.Aggro, mob.state);
        Assert.InRange(mob.transform.position.z, 0, 6.5f);

        // Leaving 40 units behind while looking away ends the chase before the player is placed in
        // front of the mob again.
        scene.Player.transform.position = new Vector3(0, 0, -40);
        scene.Player.transform.rotation = Quaternion.Euler(0, 180, 0);
        Seconds(2);
        scene.Player.transform.position = new Vector3(0, 0, 14); // ahead of it, looking at it
        Seconds(1);
        Assert.NotEqual(Entity.State.Aggro, mob.state); // a new glance has to be held again
    }

    [Fact]
    public void MobSpawnerPlacesARoundedUpCountOnTheGroundWithinRange()
    {
        // number 2.5 rounds up to 3 mobs, each expected as a child of the spawner within 4 units
        // and at height 0.
        MobSpawner spawner = GameScene.Make("Spawner", null, new Vector3(20, 0, 20)).AddComponent<MobSpawner>();
        spawner.mob = EngineHost.Prefab("Mob", typeof(NavMeshAgent), typeof(Animator), typeof(Goule));
        spawner.range = 4;
        spawner.number = 2.5f;
        Frames(1);
        Assert.Equal(3, spawner.transform.childCount);
        foreach (Transform mob in spawner.transform)
        {
            Assert.InRange(Vector3.Distance(mob.position, spawner.transform.position), 0, 4);
            Assert.Equal(0, mob.position.y);
        }
    }

    // The player is hurt, healed, killed and brought back to the start by the fade's animation events.
    [Fact]
    public void PlayerHurtHealedKilledAndRespawnedByTheFade()
    {
        // Damage goes through IDamage, as an enemy's blow does.
        IDamage player = stats;
        Frames(1);
        // 100 - 60 = 40, then +30 = 70; the next +50 is capped at 100.
        player.Damage(60, false);
        stats.HealPlayer(30);
        Assert.Equal(70, stats.GetLife());
        stats.HealPlayer(50);
        Assert.Equal(100, stats.GetLife());
        scene.Player.transform.position = new Vector3(5, 0, 5);
        // 100 damage from full life kills: the Death event starts and the fade's transition bool
        // is set, and a frame later the CharacterController is off.
        player.Damage(100, false);
        Assert.Contains("event:/Death", FMODUnity.RuntimeManager.Started);
        Assert.True(scene.Transition.anim.GetBool("transition"));
        Frames(1);
        CharacterController body = scene.Player.GetComponent<CharacterController>();
        Assert.False(body.enabled);
        // TeleportPlayer, the fade's animation event, brings the player from (5, 0, 5) back to the
        // origin outside any zone and clears the transition bool.
        scene.Transition.TeleportPlayer();
        Assert.Equal(Vector3.zero, scene.Player.transform.position);
        Assert.False(scene.Transition.anim.GetBool("transition"));
        // After EndTeleportPlayer, the next frame has the controller back on and life full.
        scene.Transition.EndTeleportPlayer();
        Frames(1);
        Assert.True(body.enabled);
        Assert.Equal(100, stats.GetLife());
        // After Sleep, the sleep bool is set and TeleportPlayer moves the player to the given
        // point instead of the origin.
        scene.Transition.Sleep(new Vector3(3, 0, 3));
        Assert.True(scene.Transition.anim.GetBool("sleep"));
        scene.Transition.TeleportPlayer();
        Assert.Equal(new Vector3(3, 0, 3), scene.Player.transform.position);
    }

    [Fact]
    public void DeathInAZoneRespawnsAtTheZonesPoint()
    {
        // A 10 by 4 by 10 trigger zone of type Gaz around the origin, with a Respawn point at (7,
        // 0, 7) under its Points child.
        GameObject zone = GameScene.Make("GasZone");
        GameScene.Set(zone.AddComponent<ZoneMalus>(), "type", ZoneMalus.ZoneType.Gaz);
        GameScene.Box(zone, new Vector3(10, 4, 10)).isTrigger = true;
        GameScene.Make("Respawn", GameScene.Make("Points", zone), new Vector3(7, 0, 7));
        // Life is set to 10 by reflection so that the gas kills the player within 1.2 s.
        EngineHost.SetField(stats, "life", 10f);
        Seconds(1.2f);
        Assert.False(scene.Player.GetComponent<CharacterController>().enabled);
        scene.Transition.TeleportPlayer();
        Assert.Equal(new Vector3(7, 0, 7), scene.Player.transform.position);
    }

    [Fact]
    public void DeadPlayerTakesNoDamageAndHurtSoundDoesNotStack()
    {
        IDamage player = stats;
        // Two hits in a row start the Hurts event only once.
        player.Damage(10, false);
        player.Damage(10, false);
        Assert.Single(FMODUnity.RuntimeManager.Started, "event:/Hurts");
        // 80 more takes life from 80 to 0 and kills; the 30 after it is ignored, and life already
        // reads 100 again.
        player.Damage(80, false);
        player.Damage(30, false);
        Assert.Equal(100, stats.GetLife());
        stats.EndOfDie();
        // EndOfDie ends the death, so damage counts again: 100 - 30 = 70.
        player.Damage(30, false);
        Assert.Equal(70, stats.GetLife());
    }

    /// <summary>An enemy of another kind, loaded like the scene's goule, turned by yaw, with patrol points.</summary>
    private static Entity Enemy(Type type, Vector3 position, float yaw, params GameObject[] points) => Loaded(() =>
    {
        GameObject go = GameScene.Make(type.Name, null, position);
        go.transform.rotation = Quaternion.Euler(0, yaw, 0);
        // Enemies start at speed 1, and their 0.6 by 1.8 by 0.6 box is raised 0.9 so that it
        // stands on the ground.
        go.AddComponent<NavMeshAgent>().speed = 1;
        go.AddComponent<Animator>();
        GameScene.Box(go, new Vector3(0.6f, 1.8f, 0.6f)).center = new Vector3(0, 0.9f, 0);
        var mob = (Entity)go.AddComponent(type);
        (mob.life, mob.cadenceAttack, mob.viewRadius, mob.viewAngle, mob.targetMask, mob.obstacleMask) = (100, 1, 15, 120, ~0, 1 << 8);
        // Each optional field is set only when the type declares it, public or not, so one helper
        // serves types with or without wandering, a stop distance or patrol points.
        foreach (var (field, value) in new (string, object)[] { ("wanderTime", 3f), ("radiusWalking", 5f), ("distanceStopAggro", 30f), ("positions", points) })
            if (type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null) GameScene.Set(mob, field, value);
        return mob;
    });

    /// <summary>The scene's goule, loaded (Awake sees its values), turned by yaw, with trigger hit boxes (BodyParts).</summary>
    private static Goule Goule(Vector3 position, float yaw = 0, params (string name, float dmg, float height)[] parts) => Loaded(() =>
    {
        GameObject goule = GameScene.Goule("Goule", position);
        goule.transform.rotation = Quaternion.Euler(0, yaw, 0);
        foreach (var (name, dmg, height) in parts)
        {
            // Each part is a child at the given height, with a 0.3 trigger box and its damage
            // multiplier.
            GameObject part = GameScene.Make(name, goule, new Vector3(0, height, 0));
            part.AddComponent<BodyPart>().dmg = dmg;
            GameScene.Box(part, Vector3.one * 0.3f).isTrigger = true;
        }
        return goule.GetComponent<Goule>();
    });

    /// <summary>Runs frames up to the one where a hit lands, before the Animator would take its trigger.</summary>
    private static void UntilHit(Entity entity)
    {
        // If no hit lands within three frames the loop still ends, and the asserts that follow
        // fail.
        for (int i = 0; i < 3 && entity.state != Entity.State.Damaged; i++) Frames();
    }

    private static Goule Still(Goule goule)
    {
        // With its NavMeshAgent off the goule does not move, so colliders placed against it stay
        // in place.
        goule.GetComponent<NavMeshAgent>().enabled = false;
        return goule;
    }

    /// <summary>A small object tagged "Weapon" on a kinematic body, as the scene's weapons are.</summary>
    private static GameObject Blade(Vector3 position)
    {
        GameObject blade = GameScene.Make("Blade", null, position);
        blade.tag = "Weapon";
        blade.AddComponent<Rigidbody>().isKinematic = true;
        GameScene.Box(blade, Vector3.one * 0.1f);
        return blade;
    }

    private static MeleeWeapon Pipe(Vector3 position, bool trigger)
    {
        GameObject pipe = UnityEngine.Object.Instantiate(GameScene.Item("Pipe", 30, "Weapon"), position, Quaternion.identity);
        // A trigger pipe is kinematic and is moved by setting its position; a solid one is dynamic
        // and is moved by velocity, as the two pipe tests do.
        pipe.GetComponent<BoxCollider>().isTrigger = trigger;
        pipe.GetComponent<Rigidbody>().isKinematic = trigger;
        PipeWeapon weapon = GameScene.Set(pipe.AddComponent<PipeWeapon>(), "numberMaxDamage", 40f);
        // The blood prefab is named Blood, so its copy appears as "Blood(Clone)", which the first
        // test looks for.
        GameScene.Set(weapon, "hitBloodFX", EngineHost.Prefab("Blood"));
        return GameScene.Set(weapon, "instanceBlood", pipe);
    }

    private static T Loaded<T>(Func<T> build)
    {
        T made = default;
        // The build runs inside EngineHost.LoadScene and its result is caught through the closure,
        // so the caller gets back the object it made.
        EngineHost.LoadScene(() => made = build());
        return made;
    }
}
