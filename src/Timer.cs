using System;

[Serializable]
public class Timer
{
    public bool use;
    public float interval = 2.0f;

    private bool mReset = false;
    private float mTime;

    public Timer(bool use, float interval)
    {
        this.use = use;
        this.interval = interval;
    }


    public void Reset()
    {
        mTime = 0;
    }

    /// <summary>
    /// Time builds up only while use is true. mTime is cleared on firing, so onDone runs once
    /// every interval.
    /// </summary>
    public void Update(float delta, Action onDone)
    {
        if (!use)
            return;
        mTime += delta;

        if (interval <= mTime)
        {
            Reset();
            onDone();
        }
    }
}
