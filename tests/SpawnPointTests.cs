/*
 * Exercises the two spawn points. A spawn point counts as selected when its model's material is
 * named "Selected", and the aim image's enabled state must agree. The pointer selects the spawn
 * point nearest the ground it shows and turns it toward that point, but once charging starts,
 * pointer moves only re-aim. Holding grows the aim image up to a cap, and release fires one wave
 * and uses up one of the waves. With none left, presses do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SpawnPointTests
{
    /// <summary>
    /// World positions of the two spawn points, used as the origin of the aim direction.
    /// </summary>
    static readonly Vector3 Left = new Vector3(-8, 0, -10);
    static readonly Vector3 Right = new Vector3(8, 0, -10);

    static bool Selected(string spawnPoint)
    {
        var selected = Play.Find<MeshRenderer>(spawnPoint + " Model").material.name == "Selected";
        // Every selection check also asserts that the aim image is shown exactly when the model is
        // selected.
        Assert.Equal(selected, Play.Find<Image>(spawnPoint + " Aim").enabled);
        return selected;
    }

    static void AssertAims(string spawnPoint, Vector3 from, Vector3 at)
    {
        // The spawn point's forward must be within half a degree of the direction from `from` to
        // `at`.
        Assert.InRange(Vector3.Angle(Play.Find<WaveSpawnPoint>(spawnPoint).transform.forward, at - from), 0, 0.5f);
    }

    [Fact]
    public void PointerSelectsTheNearestSpawnPointAndAimsIt_WhileChargingOnlyAims()
    {
        // Pixel (500, 500) shows the ground at (5, 0, 10).
        Play.Level("point 500 500");
        Assert.True(Selected("SpawnPointRight"));
        Assert.False(Selected("SpawnPointLeft"));
        // (5, 0, 10) is about 20.2 from Right and 23.9 from Left, so Right is selected.
        AssertAims("SpawnPointRight", Right, new Vector3(5, 0, 10));

        // Left is selected at pixel 300, then stays selected while charging even though (15, 0,
        // 10) is nearer Right (21.2 against 30.5).
        Play.Level("point 300 500", "down Space", "point 700 500");
        Assert.True(Selected("SpawnPointLeft"));
        Assert.False(Selected("SpawnPointRight"));
        AssertAims("SpawnPointLeft", Left, new Vector3(15, 0, 10));
    }

    [Fact]
    public void AxesTurnTheSelectedSpawnPoint()
    {
        // Only the direction counts here: an axis of (0, -1) turns Left to face −z.
        Play.Level("point 300 500", "axis 0 -1");
        AssertAims("SpawnPointLeft", Vector3.zero, new Vector3(0, 0, -1));
    }

    [Fact]
    public void HoldingChargesUpToTheMaximumAndReleaseFires()
    {
        Play.Level("point 500 500", "down Space", "wait 1");
        var aim = Play.Find<Image>("SpawnPointRight Aim").transform;
        // The aim image is 0.3 wide after one second of charging, and after 8 more seconds it is
        // held at 0.8.
        Assert.Equal(0.3f, aim.localScale.x, 0.01f);
        Play.Wait(8);
        Assert.Equal(0.8f, aim.localScale.x, 0.01f);

        // The key is released through Input directly, and the wave fires on the next frame.
        Input.SetKey(KeyCode.Space, false);
        Play.Wait(Program.FRAME);
        Assert.Single(Play.All<Wave>());
        // Every segment of the full-charge wave starts at strength 0.7, and the HUD count drops
        // from 3 to 2.
        Assert.All(Play.All<WaveSegment>(), s => Assert.Equal(0.7f, s.CurrentStrength, 0.01f));
        Assert.Equal("2", Play.Find<Text>("HUD waves").text);
    }

    [Fact]
    public void PressesDoNothingWithNoWavesLeft()
    {
        // The first three presses use up all three waves, so the held mouse press adds no fourth.
        Play.Level("down Space", "up Space", "down Space", "up Space", "down Space", "up Space", "down Mouse0", "wait 1", "up Mouse0");
        Assert.Equal(3, Play.All<Wave>().Length);
        Assert.Equal(0, GameManager.Instance.WavesLeft);
    }
}
