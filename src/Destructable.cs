/*
 * Gives a scene object health that can burn and explode. Each frame, Update passes health to the
 * fire settings and the explosion settings. The fire settings call Damage at intervals while
 * health sits at or below a threshold, and they report whether the fire effect should show. Once
 * health reaches zero, the explosion settings use their own timers to spawn an explosion effect
 * and then damage nearby obstacles. Awake must run before any damage so the maximum health is
 * known.
 */
using System;
using UnityEngine;


public class Destructable : MonoBehaviour
{
    public int points = 10;
    public bool isUndestructible;
    public int health = 100;
    private int mMaxHealth;

    public Action<int, int> onHealthChange = (int i, int k) => { };

    public FireSettings fire;
    private PooledObject fireFx;

    public ExplosionSettings explosion;

    public bool isDead { get { return health <= 0; } }

    void Awake()
    {
        // The starting health becomes the maximum and sets the clamp range for change
        // notifications.
        mMaxHealth = health;
    }

    void Update()
    {
        Burn(fire.Update(health, Damage));

        explosion.Update(health, Explode, DamageNeighbours);
    }

    public virtual void Damage(int value)
    {
        // Damage to a dead object is ignored, so score is added once per death.
        if (isDead) return;

        if (!isUndestructible)
        {
            health -= value;
            // Listeners get (max, current). With max 100 and health 100, a hit of 130 leaves
            // health at -30, which is reported as 0.
            onHealthChange(mMaxHealth, Mathf.Clamp(health, 0, mMaxHealth));
        }

        if (health <= 0)
        {
            // Negative health is reset to zero.
            health = 0;

            Convenience.AllMeshRenderer(transform, false);

            Singleton<GameManager>.Instance.AddScore(points);
        }
        else
        {
            TakeDamage();
        }
    }

    protected virtual void Burn(bool isBurning)
    {
        // The effect is created once when burning starts and released when it stops. Fire needs
        // health above zero, so death puts it out.
        if (isBurning && !fireFx)
        {
            fireFx = Factory.CreateFire(transform.position);
        }
        else if (!isBurning && fireFx)
        {
            fireFx.Release();
            fireFx = null;
        }
    }

    protected virtual void Explode()
    {
        DispatchExplosionFx();
    }

    protected virtual void DispatchExplosionFx()
    {
        Factory.CreateExplosionA(transform.position);
    }


    protected virtual void DamageNeighbours()
    {
        if (explosion.applyRadialDamage)
        {
            var neighbours = Physics.OverlapSphere(transform.position, explosion.damageRadius);

            for (int i = 0; i < neighbours.Length; i++)
            {
                // Each tagged obstacle takes the full base damage, whatever its distance. This
                // object is skipped in practice because it is already dead.
                if (neighbours[i].tag == "Obstacle")
                {
                    var destructible = neighbours[i].GetComponent<Destructable>();
                    destructible.Damage(explosion.radialBaseDamage);
                }
            }
        }
    }

    protected virtual void TakeDamage() { }

    [Serializable]
    public class FireSettings
    {
        public bool enabled;
        public int healthThreshold = 50;
        public int damage = 1;
        public float interval = 1.0f;

        float mTime;

        public bool Update(int health, Action<int> onDamage)
        {
            // Example: threshold 50, interval 1, health 40. One damage is dealt per accumulated
            // second, and true is returned between ticks too.
            if (enabled && health > 0 && health <= healthThreshold)
            {
                mTime += Time.deltaTime;
                if (interval <= mTime)
                {
                    onDamage(damage);
                    mTime = 0f;
                }
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public class ExplosionSettings
    {
        public bool enabled;
        public bool exploded;

        public int damage = 10;
        public bool applyRadialDamage;
        public int radialBaseDamage = 100;

        public float damageRadius = 1f;
        public bool useRadialFalloff;

        public Timer explosionDelay = new Timer(true, 0.5f);
        public Timer damageDelay = new Timer(true, 1.5f);

        bool mExploded;
        bool mDamageDistributed;

        public void Update(int health, Action onExplode, Action onDamage)
        {
            if (enabled && health <= 0 && !mExploded)
            {
                explosionDelay.Update(Time.deltaTime, () =>
                {
                    mExploded = true; 
                    onExplode();
                });
            }

            // Neighbour damage waits until the explosion callback has run, and it only happens
            // when the damage timer's use flag is set.
            if (damageDelay.use && mExploded && !mDamageDistributed)
            {
                damageDelay.Update(Time.deltaTime, () =>
                {
                    mDamageDistributed = true;
                    onDamage();
                });
            }
        }
    }
}
