/*
 * Drives the program from the title screen and reads its printed output, where "scene N" lines are
 * scene loads and "quit" is an exit. Presses take effect on release. Escape quits from the title
 * but returns to the title from the level.
 */
using System.Linq;
using UnityEngine.UI;
using Xunit;

public class HostTests
{
    [Fact]
    public void TitleStartsTheLevelOnReleaseAndEscapeQuits()
    {
        // Holding Space for half a second without releasing it loads nothing beyond the title.
        Assert.Equal("scene 0\n", Play.Run("down Space", "wait 0.5").Replace("\r", ""));
        Assert.Contains("scene 1", Play.Run("down Space", "up Space"));
        Assert.Contains("scene 1", Play.Run("down Mouse0", "up Mouse0"));
        Assert.Equal("scene 0\nquit\n", Play.Run("down Escape", "up Escape", "wait 1").Replace("\r", ""));
    }

    [Fact]
    public void EscapeInTheLevelGoesBackToTheTitle()
    {
        var output = Play.Level("down Escape", "wait 0.5", "up Escape");
        Assert.EndsWith("scene 0", output.Trim());
        Assert.DoesNotContain("quit", output);
    }

    [Fact]
    public void LevelSelectorListsEachSceneAndLoadsThePickedOne()
    {
        var output = Play.Level("select 1");
        // Three loads are expected: the title, the level started by Level, and the level picked by
        // "select 1".
        Assert.Equal(new[] { "scene 0", "scene 1", "scene 1" }, output.Split('\n').Where(l => l.StartsWith("scene")).Select(l => l.Trim()));

        Play.Level();
        // The first option is a heading, followed by one entry per level.
        Assert.Equal(new[] { "Select", "Level 1" }, Play.All<Dropdown>().Single().options.Select(o => o.text));
    }
}
