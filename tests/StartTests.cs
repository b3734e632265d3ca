using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void GameStartsWithLootAmbianceAndOpeningVoice()
    {
        GameScene scene = GameScene.Build();
        Frames(2);
        foreach (Transform spot in scene.Loot.transform) Assert.Equal(1, spot.childCount);
        Assert.Contains("event:/AmbianceBase", FMODUnity.RuntimeManager.Started);
        Assert.Contains("event:/VoicecCarBroken", FMODUnity.RuntimeManager.Started);
    }
}
