/*
 * Checks what a level draws for debugging once the pointer aims at pixel (500, 500). The first
 * debug line must start cyan above the aimed ground point, and a magenta one must start on it.
 * After a gizmo pass, the gizmo lines are picked out by color: a green link between the plants,
 * red lines around City, a magenta segment, and fixed yellow and white counts. Dropping plantB's
 * previous obstacle recolors the link, and a fired wave adds two faint white debug lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DrawingTests
{
    [Fact]
    public void GizmosDrawLinksBlastRadiusPipeAndGrid_DebugLinesShowAimAndWaveFront()
    {
        Play.Level("point 500 500");
        var plantA = Play.Find<Obstacle>("PowerPlantA");
        var plantB = Play.Find<Obstacle>("PowerPlantB");
        var aim = Debug.lines.First();
        // Vectors are compared by their ToString forms, so they only have to match to the printed
        // precision.
        Assert.Equal((new Vector3(5, 20, 10).ToString(), Color.cyan), (aim.from.ToString(), aim.color));
        Assert.Contains(Debug.lines, l => l.from.ToString() == new Vector3(5, 0, 10).ToString() && l.color.Equals(Color.magenta));

        Engine.DrawGizmos();
        Assert.Contains((plantA.transform.position, plantB.transform.position, Color.green), Gizmos.lines);
        var circle = Gizmos.lines.Where(l => l.color.Equals(Color.red)).ToArray();
        Assert.NotEmpty(circle);
        // Each red line must start 7 units from City, within 0.01.
        Assert.All(circle, l => Assert.Equal(7, Vector3.Distance(l.from, Play.Find<Obstacle>("City").transform.position), 0.01f));
        Assert.Contains((new Vector3(-5, 0, 7), new Vector3(0, 0, 7), Color.magenta), Gizmos.lines);
        Assert.Equal(22, Gizmos.lines.Count(l => l.color.Equals(Color.yellow)));
        Assert.Equal(22, Gizmos.lines.Count(l => l.color.Equals(Color.white)));

        // With no previous obstacle, the same link between the plants must be drawn white instead
        // of green.
        plantB.previousObstacle = null;
        Engine.DrawGizmos();
        Assert.Contains((plantA.transform.position, plantB.transform.position, Color.white), Gizmos.lines);

        // A fresh level where Space is pressed and released, then 0.1 seconds pass.
        Play.Level("down Space", "up Space", "wait 0.1");
        Assert.Equal(2, Debug.lines.Count(l => l.color.Equals(new Color(1, 1, 1, .2f))));
    }
}
