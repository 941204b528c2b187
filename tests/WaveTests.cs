/*
 * Fires a fully charged wave from the right spawn point at ground (5, 0, 10), then follows it
 * frame by frame. The segments leave on an arc of about 44 degrees and split as they travel. They
 * lose strength over time, faster past the shore, and hurt and slow down on entering an obstacle.
 * The wave rebuilds its ribbon mesh through the segments in arc order, scrolls its texture, and is
 * removed along with all segments once they die.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WaveTests
{
    static readonly Vector3 Right = new Vector3(8, 0, -10);

    /// <summary>Fires a full-strength wave from the right spawn point at the ground at (5, 0, 10).</summary>
    static void Fire()
    {
        Play.Level("point 500 500", "down Space", "wait 7", "up Space");
    }

    [Fact]
    public void SegmentsLeaveOnTheAimedArcSplitAndDieWithTheWave()
    {
        Fire();
        var segments = Play.All<WaveSegment>();
        Assert.Equal(3, segments.Length);
        // The first and last segments mark the two ends of the arc, seen from the spawn point.
        Assert.InRange(Vector3.Angle(segments[0].transform.position - Right, segments[2].transform.position - Right), 42, 46);

        Play.Wait(0.4f);
        // Splits fill the gaps between neighbours, so n segments become 2n−1: 3, then 5, then 9.
        Assert.Equal(5, Play.All<WaveSegment>().Length);
        Play.Wait(0.4f);
        Assert.Equal(9, Play.All<WaveSegment>().Length);

        // About 5.1 seconds after release, the wave and every segment are gone.
        Play.Wait(4.3f);
        Assert.Empty(Play.All<Wave>());
        Assert.Empty(Play.All<WaveSegment>());
    }

    [Fact]
    public void StrengthFallsWithTimeAndFasterAfterTheShore()
    {
        Fire();
        var segment = Play.All<WaveSegment>()[0];
        var before = segment.CurrentStrength;
        Play.Wait(Program.FRAME);
        var lossAtSea = before - segment.CurrentStrength;
        Assert.True(lossAtSea > 0);

        // The segment is moved to (-15, 0, 12), which the test treats as past the shore.
        segment.transform.position = new Vector3(-15, 0, 12);
        // A frame passes first so that the measured frame starts with the segment already in
        // place.
        Play.Wait(Program.FRAME);
        before = segment.CurrentStrength;
        Play.Wait(Program.FRAME);
        // Past the shore, the loss per frame is the loss at sea plus 0.3 per second times the
        // frame length.
        Assert.Equal(lossAtSea + 0.3f * Program.FRAME, before - segment.CurrentStrength, 0.001f);
    }

    [Fact]
    public void RibbonMeshIsRebuiltInOrderOnTheArcAndItsTextureScrolls()
    {
        Fire();
        Play.Wait(0.8f);
        var wave = Play.All<Wave>().Single();
        var mesh = wave.GetComponent<MeshFilter>().mesh;
        var material = wave.GetComponent<MeshRenderer>().sharedMaterial;
        var offset = material.GetTextureOffset("_MainTex").x;
        // Nine segments give 9 front and 9 back vertices, and 8 quads of 2 triangles with 3
        // indices each give 48.
        Assert.Equal(18, mesh.vertices.Length);
        Assert.Equal(48, mesh.triangles.Length);
        Assert.Equal(18, mesh.uv.Length);
        Assert.Equal(18, mesh.colors.Length);
        Assert.All(mesh.normals, n => Assert.Equal(1, n.y));

        // The spawn point is moved into the wave's local space so that it can be compared with the
        // mesh vertices.
        var origin = wave.transform.InverseTransformPoint(Right);
        // The first nine vertices form the front edge, one per segment.
        var front = mesh.vertices.Take(9).Select(v => v - origin).ToArray();
        for (int i = 1; i < front.Length; i++)
        {
            Assert.True(front[i].x > front[i - 1].x);
            // The front vertices must run in increasing x at an equal radius from the spawn point,
            // so they lie in order on the arc.
            Assert.Equal(front[0].magnitude, front[i].magnitude, 0.01f);
        }

        Play.Wait(1);
        // The texture offset must move 0.5 in x over one second.
        Assert.Equal(offset + 0.5f, material.GetTextureOffset("_MainTex").x, 0.01f);
    }

    [Fact]
    public void SegmentEnteringAnObstacleDamagesItAndIsWeakenedAndSlowed()
    {
        Fire();
        var segment = Play.All<WaveSegment>()[0];
        var plant = Play.Find<Obstacle>("PowerPlantB");
        // The plant's strength reduction is set to 0.5 before the segment is placed inside it.
        Scenes.Set(plant, "waveStrengthReduction", 0.5f);
        segment.transform.position = plant.transform.position;
        Play.Wait(Program.FRAME);
        // The 0.5 reduction is added back to the remaining strength, scaled by 50 and truncated,
        // and the range allows ±1 for the truncation.
        var damage = (int)((segment.CurrentStrength + 0.5f) * 50);
        Assert.InRange(plant.health, 49 - damage, 51 - damage);
        // After entering the plant, the segment moves at 9 per second.
        Assert.Equal(9, segment.CurrentSpeedPerSecond);
    }
}
