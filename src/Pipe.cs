/*
 * A destructible pipe between two obstacles, built as three segments along a four-point path. The
 * path bends at right angles when the obstacles are more than 2 apart on the chosen axis, and
 * otherwise runs straight. On explosion it plays a chain of small blasts along the same path.
 */
using VectorDraw;
using UnityEngine;

public class Pipe : Destructable
{
    private Obstacle start;
    private Obstacle end;

    private Vector3[] path;

    public float damageMultiplier = .5f;

    public void Init(Obstacle obstacleA, Obstacle obstacleB)
    {
        float x, z;
        bool hideConnectionPoint = false;

        // x and z are signed A-minus-B offsets, and the branches below compare them as signed
        // values, not as magnitudes.
        x = obstacleA.transform.position.x - obstacleB.transform.position.x;
        z = obstacleA.transform.position.z - obstacleB.transform.position.z;



        path = new Vector3[4];
        path[0] = obstacleA.transform.position;
        // A at (0,0,0) and B at (6,0,4) give x -6 and z -4; -6 < -4 and |x| > 2, so the path runs
        // (0,0,0), (3,0,0), (3,0,4), (6,0,4).
        if (x < z && 2 < Mathf.Abs(x))
        {
            path[1] = new Vector3((obstacleA.transform.position.x + obstacleB.transform.position.x) / 2, obstacleA.transform.position.y, obstacleA.transform.position.z);
            path[2] = new Vector3((obstacleA.transform.position.x + obstacleB.transform.position.x) / 2, obstacleB.transform.position.y, obstacleB.transform.position.z);
        }
        else if (z < x && 2 < Mathf.Abs(z))
        {
            path[1] = new Vector3(obstacleA.transform.position.x, obstacleA.transform.position.y, (obstacleA.transform.position.z + obstacleB.transform.position.z) / 2);
            path[2] = new Vector3(obstacleB.transform.position.x, obstacleB.transform.position.y, (obstacleA.transform.position.z + obstacleB.transform.position.z) / 2);
        }
        else
        {
            // A straight line cut into thirds, with no corner pieces since there is no bend.
            var delta = obstacleB.transform.position - obstacleA.transform.position;
            path[1] = path[0] + delta / 3;
            path[2] = path[1] + delta / 3;
            hideConnectionPoint = true;
        }


        path[3] = obstacleB.transform.position;

        if (!hideConnectionPoint)
        {


            // The bent path also gets a corner piece at each of its two inner points.
            Factory.CreateConnectorSegment(obstacleA, path[0], path[1], -1).transform.parent = transform;
            Factory.CreateConnectorSegment(obstacleA, path[1], path[2], -1).transform.parent = transform;
            Factory.CreateConnectorSegment(obstacleA, path[2], path[3], -1).transform.parent = transform;
            Factory.CreateConnectorCorner(obstacleA, path[0], path[1], path[2]).transform.parent = transform;
            Factory.CreateConnectorCorner(obstacleA, path[1], path[2], path[3]).transform.parent = transform;
        }
        else
        {
            Factory.CreateConnectorSegment(obstacleA, path[0], path[1]).transform.parent = transform;
            Factory.CreateConnectorSegment(obstacleA, path[1], path[2]).transform.parent = transform;
            Factory.CreateConnectorSegment(obstacleA, path[2], path[3]).transform.parent = transform;
        }
    }

    protected override void DispatchExplosionFx()
    {
        // The blast chain lasts the damage-delay interval, with one blast per 0.2 seconds.
        Factory.CreateLineExplosion(path, explosion.damageDelay.interval, .2f);
    }

    private void OnDrawGizmos()
    {
        GizmoDraw.ArrowPath(path, Color.magenta);
    }
}
