/*
 * Spawns small explosions at evenly spaced points along a polyline over a set time, then releases
 * its pooled object. Init must run first: it precomputes the points and arms both timers, and
 * Update does nothing until then.
 */
using UnityEngine;

public class LineExplosion : MonoBehaviour
{
    public PooledObject poolObject;
    private Timer mTimer;

    private bool mInit = false;

    private Timer mIntervalTimer;
    private int mCurrentExplosionPosition = 0;

    private Vector3[] positions;

    public void Init(Vector3[] path, float time, float interval)
    {
        mTimer = new Timer(true, time);
        mIntervalTimer = new Timer(true, interval);
        mCurrentExplosionPosition = 0;

        // One point per interval: time 1 and interval 0.25 give 4 points spaced length/3 apart, so
        // the first sits at the path start and the last at its end.
        var amounts = (int)(time / interval);

        var length = path.GetLength();

        positions = new Vector3[amounts];
        for (int i = 0; i < positions.Length; i++)
        {
            positions[i] = GetPositionOnPath(path, length / (amounts - 1) * i);
        }

        mInit = true;

    }

    private Vector3 GetPositionOnPath(Vector3[] path, float distance)
    {
        var position = path[0];
        var accumulatedDistance = 0f;

        for (int i = 1; i < path.Length; i++)
        {
            var subDistance = Vector3.Distance(path[i - 1], path[i]);
            accumulatedDistance += subDistance;

            if (distance <= accumulatedDistance)
            {
                // dif is how far the target lies short of path[i], so lerping from path[i] back
                // toward path[i-1] by dif/subDistance lands on it; a distance beyond the total
                // length leaves path[0].
                var dif = accumulatedDistance - distance;
                var factor = dif / subDistance;

                position = Vector3.Lerp(path[i], path[i - 1], factor);
                break;
            }
        }


        return position;
    }

    private void Update()
    {
        if (!mInit)
            return;
        // The two timers run independently, so release can come before every point has exploded.
        mTimer.Update(Time.deltaTime, () => poolObject.Release());

        mIntervalTimer.Update(Time.deltaTime, () => DispatchExplosion());
    }

    private void DispatchExplosion()
    {
        if (mCurrentExplosionPosition < positions.Length)
        {
            Factory.CreateExplosionSmall(positions[mCurrentExplosionPosition]);
            mCurrentExplosionPosition++;
        }

    }
}
