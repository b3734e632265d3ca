using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    // The managers come up and find each other, the loot spots fill, the ambiance and the opening voice play.
    [Fact]
    public void GameStartsWithLootAmbianceAndOpeningVoice()
    {
        GameScene scene = GameScene.Build();
        Frames(2);
        foreach (Transform spot in scene.Loot.transform) Assert.Equal(1, spot.childCount);
        Assert.Contains("event:/AmbianceBase", FMODUnity.RuntimeManager.Started);
        Assert.Contains("event:/VoicecCarBroken", FMODUnity.RuntimeManager.Started);
        Assert.Same(scene.Player.GetComponent<PlayerStats>(), scene.Data.GetPlayer());
        Assert.Equal("InputManager", InputManager.Instance.name); // the one placed in the scene
        Assert.Same(scene.LeftHand.GetComponentInChildren<FinalHandScript>(), InputManager.Instance.grabL);
        Assert.NotNull(Object.FindObjectOfType<PlayerDebugController>());
        RefManager refs = RefManager.Instance;
        Frames();
        Assert.Same(scene.RightHand, refs.AnchorRightHandRef);
        Assert.Equal("CustomHandLeft", refs.LeftHandRef.name);
    }
}
