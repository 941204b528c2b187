/*
 * Drives the level through the Play helper and checks destruction against time: an obstacle killed
 * by burning scores once, hides and later explodes into its neighbour; a power plant's blast
 * breaks its pipe and sends small explosions along the pipe's path; and a pipe between two plants
 * is laid out with a bend or in thirds. Each timing is pinned by a pair of waits, one just before
 * and one just after the expected moment.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DestructionTests
{
    /// <summary>
    /// Effects are found by name. A returned object converts to false once it is no longer alive,
    /// and the Assert.True and Assert.False checks below rely on that.
    /// </summary>
    static PooledObject[] Effects(string name)
    {
        return Play.All<PooledObject>().Where(p => p.name == name).ToArray();
    }

    [Fact]
    public void DestroyedObstacleHidesScoresOnceBurnsExplodesAndHitsItsNeighbours()
    {
        Play.Level();
        var city = Play.Find<Obstacle>("City");
        var plant = Play.Find<Obstacle>("PowerPlantB");
        city.Damage(60);
        Play.Wait(Program.FRAME);
        var fire = Effects("Fire").Single();
        // Up to 300 frames: the fire must stay alive on every frame until burning finishes the
        // city.
        for (int i = 0; i < 300 && !city.isDead; i++)
        {
            Assert.True(fire);
            Play.Wait(Program.FRAME);
        }

        Assert.True(city.isDead);
        Assert.False(city.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(10, GameManager.Instance.Score);
        // Hitting the dead city again must not score a second time.
        city.Damage(100);
        Assert.Equal(10, GameManager.Instance.Score);
        Play.Wait(Program.FRAME);
        Assert.False(fire);

        // There must be no blast 0.4 s after the death but one by 0.6 s, which pins its start
        // between the two.
        Play.Wait(0.4f);
        Assert.Empty(Effects("ExplosionA"));
        Play.Wait(0.2f);
        var blast = Effects("ExplosionA").Single();
        Assert.Equal(0, GameManager.Instance.ObjectiveValue);
        Play.Wait(1.3f);
        Assert.Equal(50, plant.health);
        Play.Wait(0.2f);
        Assert.True(plant.isDead);
        Play.Wait(1.2f);
        Assert.True(blast);
        Play.Wait(0.3f);
        Assert.False(blast);
    }

    [Fact]
    public void ExplodingPlantBreaksItsPipeAndHitsItsLinkThePipeBlastsAlongItsPath()
    {
        Play.Level();
        var pipe = Play.All<Pipe>().Single();
        Assert.Equal(5, pipe.GetComponentsInChildren<MeshRenderer>().Length);
        Play.Find<Obstacle>("PowerPlantA").Damage(50);
        Play.Wait(0.6f);
        Assert.True(pipe.isDead);
        Assert.All(pipe.GetComponentsInChildren<MeshRenderer>(), r => Assert.False(r.enabled));

        Play.Wait(0.5f);
        var line = Play.All<LineExplosion>().Single();
        Assert.Empty(Effects("ExplosionSmall"));
        Play.Wait(0.5f);
        Assert.Equal(3, Effects("ExplosionSmall").Length);
        Play.Wait(0.8f);
        var explosions = Effects("ExplosionSmall");
        Assert.Equal(7, explosions.Length);
        // Compared as two-decimal text, since this Vector3 has no == operator.
        Assert.Equal(new Vector3(-5, 0, 7).ToString(), explosions[0].transform.position.ToString());
        Assert.Equal(new Vector3(5, 0, 10).ToString(), explosions[6].transform.position.ToString());
        Assert.True(Play.Find<Obstacle>("PowerPlantB").isDead);
        Play.Wait(0.2f);
        Assert.False(line);

        // A line explosion started again runs its new path from the first position.
        line = Factory.CreateLineExplosion(new[] { Vector3.zero, Vector3.right }, 1, 0.5f);
        Play.Wait(0.6f);
        line.Init(new[] { Vector3.forward, Vector3.forward * 2 }, 1, 0.5f);
        Play.Wait(0.6f);
        Assert.Contains(Effects("ExplosionSmall"), e => e.transform.position.ToString() == Vector3.forward.ToString());

        // The last plant of the chain breaks the pipe arriving from the first with its blast.
        Play.Level();
        Play.Find<Obstacle>("PowerPlantB").Damage(50);
        Play.Wait(0.6f);
        Assert.True(Play.All<Pipe>().Single().isDead);
    }

    /// <summary>
    /// Row one: B is at (10, 0, 4) and x is the longer side, so the pipe bends at x 5, through (5,
    /// 0, 0) and (5, 0, 4); its first piece of 5 loses 0.5 at the corner, giving 4.5. Row three:
    /// equal sides give three straight pieces through the thirds, each √0.5 ≈ 0.707 long.
    /// </summary>
    [Theory]
    [InlineData(10, 4, 5, 0, 5, 4, 5, 4.5f)]
    [InlineData(-4, 10, 0, 5, -4, 5, 5, 4.5f)]
    [InlineData(1.5f, 1.5f, 0.5f, 0.5f, 1, 1, 3, 0.707f)]
    public void PipeBendsAtTheMiddleOfItsLongerSideOrRunsStraightInThirds(float x, float z, float x1, float z1, float x2, float z2, int pieces, float firstPiece)
    {
        Play.Level();
        var a = Play.Find<Obstacle>("PowerPlantA");
        var b = Play.Find<Obstacle>("PowerPlantB");
        a.transform.position = Vector3.zero;
        b.transform.position = new Vector3(x, 0, z);
        var pipe = Factory.CreateConnector(a, b);
        // path is a private field read by reflection, so renaming it breaks this test.
        var path = (Vector3[])typeof(Pipe).GetField("path", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pipe);
        Assert.Equal(new Vector3(x1, 0, z1).ToString(), path[1].ToString());
        Assert.Equal(new Vector3(x2, 0, z2).ToString(), path[2].ToString());
        Assert.Equal(pieces, pipe.GetComponentsInChildren<MeshRenderer>().Length);
        // A piece that meets a corner leaves half a pipe width free at each end.
        Assert.Equal(firstPiece, pipe.GetComponentsInChildren<MeshRenderer>()[0].transform.localScale.z, 0.001f);
    }
}
