/*
 * Reads the HUD from printed "HUD name: value" lines and from its Text and Image components. One
 * full-strength wave at pixel (500, 500) has to take the objective from 0/2 to 2/2 and show the
 * win. Three waves aimed at pixel (0, 0) have to give the loss, and only after the last wave dies.
 */
using UnityEngine.UI;
using Xunit;

public class ObjectiveTests
{
    [Fact]
    public void HudShowsTheLevelAndTheWinOnceEveryPlantIsDestroyed()
    {
        // The charge is held for 7 seconds, then the wave has 5 seconds to reach both plants.
        var output = Play.Level("point 500 500", "down Space", "wait 7", "up Space", "wait 5");
        foreach (var line in new[] { "HUD waves: 3", "HUD score: 0", "HUD objectiveType: Destroy all Power Plants", "HUD objectiveValue: 0/2",
            "HUD waves: 2", "HUD objectiveValue: 1/2", "HUD objectiveValue: 2/2", "HUD winLooseText: You Won!" })
            Assert.Contains(line, output);
        Assert.Equal("PowerPlantIcon", Play.Find<Image>("HUD objectiveIcon").sprite.name);
    }

    [Fact]
    public void LossShowsOnceWhenTheLastWaveDiesShortOfTheTarget()
    {
        // The first two waves die while the last one still rolls.
        Play.Level("point 0 0", "down Space", "up Space", "down Space", "up Space", "wait 3", "down Space", "up Space", "wait 3");
        var result = Play.Find<Text>("HUD winLooseText");
        Assert.False(result.enabled);
        var gameOvers = 0;
        // The handler is subscribed only now, so the count covers only what happens after this
        // point.
        GameManager.Instance.OnGameOver += objective => gameOvers++;
        // The last wave has 2.5 more seconds to die out.
        Play.Wait(2.5f);
        Assert.True(result.enabled);
        Assert.StartsWith("You Lost!", result.text);
        // The game-over event must fire exactly once.
        Assert.Equal(1, gameOvers);
    }
}
