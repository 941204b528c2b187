/*
 * Destroys its GameObject when its timer runs out, after three seconds by default, or earlier when
 * Release is called.
 */
using UnityEngine;

public class PooledObject : MonoBehaviour
{
    public Timer timer = new Timer(true, 3);

    private void Start()
    {
        timer.Reset();
    }

    private void Update()
    {
        timer.Update(Time.deltaTime, () => Release());
    }

    public void Release()
    {
        Destroy(gameObject);
    }
}
