using UnityEngine;

/// <summary>
/// Makes the effects and the pipe pieces. The art is blank: an effect is an object with a PooledObject
/// that releases it, a pipe piece an object with a MeshRenderer so that the pipe can be hidden.
/// </summary>
public static class Factory
{
    const float PIPE_WIDTH = 0.5f;

    /// <summary>
    /// A fire burns until its Destructable releases it, so its own timer is off.
    /// </summary>
    public static PooledObject CreateFire(Vector3 position)
    {
        var fire = CreateEffect("Fire", position);
        fire.timer.use = false;
        return fire;
    }

    public static PooledObject CreateExplosionA(Vector3 position)
    {
        return CreateEffect("ExplosionA", position);
    }

    public static PooledObject CreateExplosionSmall(Vector3 position)
    {
        return CreateEffect("ExplosionSmall", position);
    }

    static PooledObject CreateEffect(string name, Vector3 position)
    {
        var effect = new GameObject(name);
        effect.transform.position = position;
        return effect.AddComponent<PooledObject>();
    }

    /// <summary>
    /// The pipe between two obstacles; its explosion is on, so a destroyed pipe blasts along its path.
    /// </summary>
    public static Pipe CreateConnector(Obstacle obstacleA, Obstacle obstacleB)
    {
        var pipe = new GameObject(obstacleA.name + " Pipe").AddComponent<Pipe>();
        pipe.explosion.enabled = true;
        pipe.Init(obstacleA, obstacleB);
        return pipe;
    }

    /// <summary>
    /// A straight piece from one point to the other. Each step of lengthen adds a pipe width, so -1 leaves
    /// half a width free at each end for a corner piece.
    /// </summary>
    public static GameObject CreateConnectorSegment(Obstacle obstacle, Vector3 from, Vector3 to, int lengthen = 0)
    {
        var segment = CreatePipePiece(obstacle.name + " Pipe Segment", (from + to) / 2);
        segment.transform.forward = to - from;
        segment.transform.localScale = new Vector3(PIPE_WIDTH, PIPE_WIDTH, Vector3.Distance(from, to) + lengthen * PIPE_WIDTH);
        return segment;
    }

    /// <summary>
    /// A corner piece where the pipe bends, at the middle one of the three points.
    /// </summary>
    public static GameObject CreateConnectorCorner(Obstacle obstacle, Vector3 previous, Vector3 corner, Vector3 next)
    {
        return CreatePipePiece(obstacle.name + " Pipe Corner", corner);
    }

    static GameObject CreatePipePiece(string name, Vector3 position)
    {
        var piece = new GameObject(name);
        piece.transform.position = position;
        piece.transform.localScale = Vector3.one * PIPE_WIDTH;
        piece.AddComponent<MeshRenderer>();
        return piece;
    }

    /// <summary>
    /// Small explosions along the path for time seconds, one every interval; its own timer releases it.
    /// </summary>
    public static LineExplosion CreateLineExplosion(Vector3[] path, float time, float interval)
    {
        var lineExplosion = new GameObject("LineExplosion").AddComponent<LineExplosion>();
        lineExplosion.poolObject = lineExplosion.gameObject.AddComponent<PooledObject>();
        lineExplosion.poolObject.timer.use = false;
        lineExplosion.Init(path, time, interval);
        return lineExplosion;
    }
}
