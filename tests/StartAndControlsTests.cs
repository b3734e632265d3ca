using OculusSampleFramework;
using UnityEngine;
using Xunit;

public class StartAndControlsTests : SceneTest
{
    private static void Hold(OVRInput.Button button, bool down) => OVRInput.SetButton(button, OVRInput.Controller.LTouch, down);

    private static void PressPad(OVRInput.Button button)
    {
        Hold(button, true);
        Frames();
        Hold(button, false);
        Frames();
    }

    private static void MoveHands(GameScene scene, Vector3 by)
    {
        scene.LeftHand.transform.localPosition += by;
        scene.RightHand.transform.localPosition += by;
    }

    // The spawners give the debug rig without a headset, else the Oculus rig for a Rift and the Vive one otherwise.
    [Theory]
    [InlineData(typeof(SpawnPlayer1), false, "Oculus Rift S", "DebugPlayer(Clone)")]
    [InlineData(typeof(SpawnPlayer1), true, "Oculus Rift S", "OculusRig(Clone)")]
    [InlineData(typeof(SpawnPlayer1), true, null, "ViveRig(Clone)")]
    [InlineData(typeof(SpawnPlayer), true, "Oculus Rift S", "OculusRig(Clone)")]
    public void SpawnerPicksTheRigByHeadset(System.Type type, bool present, string model, string rig)
    {
        UnityEngine.XR.XRDevice.isPresent = present;
        UnityEngine.XR.XRDevice.model = model;
        GameScene.Build();
        Object.DestroyImmediate(Object.FindObjectOfType<SpawnPlayer1>());
        Component spawner = GameScene.Make("Spawner").AddComponent(type);
        GameScene.Set(spawner, "debugPrefab", EngineHost.Prefab("DebugPlayer"));
        GameScene.Set(spawner, "oculusPrefab", EngineHost.Prefab("OculusRig"));
        GameScene.Set(spawner, "vivePrefab", EngineHost.Prefab("ViveRig"));
        Frames();
        foreach (string name in new[] { "DebugPlayer(Clone)", "OculusRig(Clone)", "ViveRig(Clone)" })
            Assert.Equal(name == rig, GameObject.Find(name) != null);
    }

    // Holding One while swinging the hands moves the player forward by the hands' summed level distance.
    [Fact]
    public void SwingingTheHandsWithButtonOneWalks()
    {
        GameScene scene = GameScene.Build();
        Frames(2);
        Hold(OVRInput.Button.One, true);
        Frames();
        MoveHands(scene, new Vector3(0.01f, 0, 0));
        Frames();
        Assert.Equal(0.02f * Frame * 50, scene.Player.transform.position.z, 4);
    }

    // Height changes don't count, a new press starts without a jump, and an open diary stops walking.
    [Fact]
    public void WalkingIgnoresHeightRestartsCleanAndStopsWithTheDiary()
    {
        GameScene scene = GameScene.Build();
        Frames(2);
        Hold(OVRInput.Button.One, true);
        Frames();
        MoveHands(scene, new Vector3(0, 0.3f, 0));
        Frames();
        Hold(OVRInput.Button.One, false);
        Frames();
        MoveHands(scene, new Vector3(1, 0, 0));
        Hold(OVRInput.Button.One, true);
        Frames();
        PressPad(OVRInput.Button.Start);
        MoveHands(scene, new Vector3(1, 0, 0));
        Frames();
        Assert.Equal(Vector3.zero, scene.Player.transform.position);
    }

    // LocomtionScript moves the character forward by the left hand's swing while One is held.
    [Fact]
    public void LocomtionScriptWalksByTheLeftHandsSwing()
    {
        GameObject body = null, left = null;
        EngineHost.LoadScene(() =>
        {
            body = GameScene.Make("Body");
            left = GameScene.Make("Left", null, new Vector3(-0.3f, 1.2f, 0));
            LocomtionScript walk = GameScene.Make("Walk").AddComponent<LocomtionScript>();
            GameScene.Set(walk, "character", body.AddComponent<CharacterController>());
            GameScene.Set(walk, "LookATCam", GameScene.Make("Cam", null, new Vector3(0, 1.7f, 0)));
            GameScene.Set(walk, "Left", left);
        });
        Frames();
        Hold(OVRInput.Button.One, true);
        Frames();
        Assert.Equal(Vector3.zero, body.transform.position);
        left.transform.position += new Vector3(0.1f, 0, 0);
        Frames();
        Assert.Equal(0.1f * Frame * 10, body.transform.position.z, 5);
    }

    private static PlayerDebugController DebugRig()
    {
        GameScene.Build();
        Frames(2);
        return Object.FindObjectOfType<PlayerDebugController>();
    }

    private static void Jump()
    {
        Input.PressButton("Jump");
        Frames();
        Input.ReleaseButton("Jump");
    }

    // On the ground the axes set the velocity, the mouse turns the body and pitches the camera, a jump lands back
    // on the ground under gravity and can be made again, Escape quits.
    [Fact]
    public void DebugRigWalksLooksJumpsLandsAndQuitsFromTheKeyboard()
    {
        PlayerDebugController rig = DebugRig();
        Rigidbody body = rig.GetComponent<Rigidbody>();
        Input.SetAxis("Vertical", 1);
        Input.SetAxis("Horizontal", -0.5f);
        Frames();
        Assert.Equal(new Vector3(-1, 0, 2), body.velocity);
        Input.SetAxis("Vertical", 0);
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Mouse X", 1);
        Input.SetAxis("Mouse Y", 1);
        Seconds(1);
        Assert.Equal(90, rig.transform.eulerAngles.y, 0);
        Assert.Equal(360 - 18, ((GameObject)EngineHost.GetField(rig, "cam")).transform.localEulerAngles.x, 0);
        Jump();
        Seconds(0.5f);
        Assert.InRange(rig.transform.position.y, 1, 1.3f);
        Seconds(1);
        Assert.Equal(0, rig.transform.position.y, 2);
        Jump();
        Assert.Equal(5, body.velocity.y);
        Press(KeyCode.Escape);
        Assert.True(EngineHost.QuitRequested);
    }

    // The jump is not cancelled by finding the ground at once; in the air Jump is refused, both during the
    // jump's 0.8 s and after, and the axes don't steer.
    [Fact]
    public void DebugRigJumpsOnlyFromTheGround()
    {
        PlayerDebugController rig = DebugRig();
        Rigidbody body = rig.GetComponent<Rigidbody>();
        Jump();
        Seconds(0.3f);
        Input.SetAxis("Vertical", 1);
        Jump();
        Assert.InRange(body.velocity.y, 1, 3);
        Assert.Equal(0, body.velocity.z);
        Seconds(0.55f);
        Jump();
        Assert.True(body.velocity.y < -3);
    }

    // Start opens the diary, freezes the rig and the left hand's sphere; Start again closes it and restores them.
    [Fact]
    public void StartButtonOpensAndClosesTheDiary()
    {
        GameScene scene = GameScene.Build();
        Frames(2);
        OVRPlayerController rig = scene.Player.GetComponent<OVRPlayerController>();
        SphereCollider sphere = scene.LeftHand.GetComponentInChildren<SphereCollider>();
        Assert.False(scene.Diary.activeSelf);
        PressPad(OVRInput.Button.Start);
        Assert.True(scene.Diary.activeSelf);
        Assert.Equal((0f, 0f, false), (rig.Acceleration, rig.RotationAmount, sphere.enabled));
        PressPad(OVRInput.Button.Start);
        Assert.False(scene.Diary.activeSelf);
        Assert.Equal((0.1f, 1.5f, true), (rig.Acceleration, rig.RotationAmount, sphere.enabled));
    }

    // Start toggles on the press edge only, and a Start held from the load does nothing until released.
    [Fact]
    public void HeldStartTogglesTheDiaryOnce()
    {
        Hold(OVRInput.Button.Start, true);
        GameScene scene = GameScene.Build();
        Frames(5);
        Assert.False(scene.Diary.activeSelf);
        Hold(OVRInput.Button.Start, false);
        Frames();
        Hold(OVRInput.Button.Start, true);
        Frames(5);
        Assert.True(scene.Diary.activeSelf);
    }

    // Time runs, L makes night, button Three steps the time by 0.2 and stops it (once per press).
    [Fact]
    public void DayRunsLKeyMakesNightAndButtonThreeSetsTheTime()
    {
        GameScene scene = GameScene.Build();
        Seconds(6);
        Assert.Equal(0.05f, scene.Cycle.currentTimeOfDay, 2);
        Press(KeyCode.L);
        Frames();
        Assert.Equal(0.85f, scene.Cycle.currentTimeOfDay, 2);
        Assert.Equal(0.25f, scene.Cycle.sun.intensity);
        Hold(OVRInput.Button.Three, true);
        Seconds(1);
        Assert.Equal(0.2f, scene.Cycle.currentTimeOfDay);
        Hold(OVRInput.Button.Three, false);
        Frames();
        Hold(OVRInput.Button.Three, true);
        Seconds(1);
        Assert.Equal(0.4f, scene.Cycle.currentTimeOfDay, 5);
        Assert.Equal(1f, scene.Cycle.sun.intensity);
    }

    // The sun's pitch, intensity and colour follow the time of day.
    [Theory]
    [InlineData(0.1f, 0.25f, false)]
    [InlineData(0.5f, 1f, true)]
    [InlineData(0.72f, 1f, false)]
    [InlineData(0.24f, 0.625f, false)] // dawn fades in
    [InlineData(0.74f, 0.625f, false)] // dusk fades out
    public void SunFollowsTheTimeOfDay(float time, float intensity, bool dayColour)
    {
        GameScene scene = GameScene.Build();
        scene.Cycle.SetTime(time, false);
        Seconds(2);
        Light sun = scene.Cycle.sun;
        Assert.True(Quaternion.Angle(Quaternion.Euler(time * 360 - 90, 0, 0), sun.transform.localRotation) < 0.1f);
        Assert.Equal(intensity, sun.intensity, 4);
        Assert.Equal((dayColour ? Color.white : scene.Cycle.nightColor).ToString(), sun.color.ToString());
        Assert.Equal(sun.color, scene.Cycle.sunBake.color);
    }

    // The day wraps to 0 at its end, even with time flow stopped.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void DayWrapsToZero(bool flow)
    {
        GameScene scene = GameScene.Build();
        scene.Cycle.SetTime(flow ? 0.9999f : 1f, flow);
        Frames(2);
        Assert.True(scene.Cycle.currentTimeOfDay < 0.001f);
    }

    // A lit torch drains and goes dark when empty; a battery touching the player gives 50 and is used up.
    [Fact]
    public void TorchDrainsGoesDarkAndABatteryRechargesIt()
    {
        GameScene scene = GameScene.Build();
        Frames();
        Light light = scene.Torch.GetComponentInChildren<Light>();
        Assert.False(light.enabled);
        scene.Torch.torchLightOn = true;
        Seconds(2);
        Assert.True(light.enabled);
        Assert.Equal(98, scene.Torch.TorchPower, 1);
        scene.Torch.TorchPower = 0.01f;
        Frames();
        Assert.Equal((0f, false), (scene.Torch.TorchPower, light.enabled));
        GameObject battery = Battery(new Vector3(0, 1, 3));
        battery.transform.position = new Vector3(0, 1, 0);
        Frames(2);
        Assert.False(battery);
        Assert.True(light.enabled);
        Assert.Equal(50, scene.Torch.TorchPower, 0);
    }

    // H adds 50 up to 100; a battery touching anything but the player is kept.
    [Fact]
    public void HKeyIsCappedAndBatteriesOnlyChargeFromThePlayer()
    {
        GameScene scene = GameScene.Build();
        Frames();
        scene.Torch.TorchPower = 70;
        Press(KeyCode.H);
        Frames();
        Assert.Equal(100, scene.Torch.TorchPower);
        scene.Torch.TorchPower = 10;
        GameObject battery = Battery(new Vector3(5, 1, 5));
        battery.transform.position = new Vector3(5, 0, 5);
        Frames(2);
        Assert.True(battery);
        Assert.Equal(10, scene.Torch.TorchPower);
    }

    private static GameObject Battery(Vector3 position)
    {
        GameObject battery = GameScene.Make("Battery", null, position);
        battery.AddComponent<Rigidbody>();
        GameScene.Box(battery, new Vector3(0.1f, 0.1f, 0.1f));
        battery.AddComponent<TorchBattery>();
        Frames();
        return battery;
    }

    // Losing input focus freezes game time, getting it back resumes it.
    [Fact]
    public void LosingInputFocusPausesTheGame()
    {
        GameScene scene = GameScene.Build();
        GameScene.Make("Pause").AddComponent<PauseOnInputLoss>();
        Frames();
        OVRManager.RaiseInputFocusLost();
        float time = scene.Cycle.currentTimeOfDay;
        Seconds(1);
        Assert.Equal(time, scene.Cycle.currentTimeOfDay);
        OVRManager.RaiseInputFocusAcquired();
        Seconds(1);
        Assert.True(scene.Cycle.currentTimeOfDay > time);
    }
}
