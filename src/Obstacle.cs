/*
 * A destructible building in a chain linked through previousObstacle and nextObstacle. On
 * explosion it reports its objective to GameManager, breaks its outgoing pipe, damages the
 * incoming pipe and damages both neighbours. Neighbours are hit at once when the explosion has no
 * damage delay, and otherwise through DamageNeighbours.
 */
using VectorDraw;
using UnityEngine;

public class Obstacle : Destructable
{
    public enum Type
    {
        Default,
        PowerPlant,
        OilRig,
        City
    }

    public Type type;
    /// <summary>
    /// objectiveType, not type, is what GameManager receives on destruction; type decides whether a
    /// pipe is built.
    /// </summary>
    public Type objectiveType;
    public Obstacle previousObstacle;
    public Obstacle nextObstacle;

    [SerializeField]
    private float waveStrengthReduction = 1;
    public float WaveStrengthReduction { get { return waveStrengthReduction; } }
    [SerializeField]
    private float waveSpeedReduction = 1;
    public float WaveSpeedReduction { get { return waveSpeedReduction; } }

    private Pipe connectorObject;

    void Start()
    {
        EvaluateConnector();
    }

    protected override void Explode()
    {
        if (connectorObject != null)
        {
            // Damaging by its own health destroys the outgoing pipe.
            connectorObject.Damage(connectorObject.health);
        }

        // The pipe arriving from the previous obstacle takes explosion damage.
        if (previousObstacle != null && previousObstacle.connectorObject != null)
        {
            previousObstacle.connectorObject.Damage(explosion.damage);
        }

        GameManager.Instance.ObstacleDestroyed(objectiveType);

        // This check and the one in DamageNeighbours test the same flag in opposite senses, so a
        // change to one needs the other.
        if (!explosion.damageDelay.use)
        {
            if (previousObstacle != null) previousObstacle.Damage(explosion.damage);
            if (nextObstacle != null) nextObstacle.Damage(explosion.damage);
        }


        base.Explode();
    }

    protected override void DamageNeighbours()
    {
        if (explosion.damageDelay.use)
        {
            if (previousObstacle != null) previousObstacle.Damage(explosion.damage);
            if (nextObstacle != null) nextObstacle.Damage(explosion.damage);
        }

        base.DamageNeighbours();
    }

    private void OnDrawGizmos()
    {
        if (nextObstacle != null)
            GizmoDraw.Arrow(transform.position, nextObstacle.transform.position, nextObstacle.previousObstacle == this ? Color.green : Color.white);

        if (explosion.applyRadialDamage)
            GizmoDraw.Circle(transform.position, explosion.damageRadius, Vector3.forward, Color.red);
    }

    private void EvaluateConnector()
    {
        // Only PowerPlant and OilRig build pipes, and only toward a next obstacle that links back;
        // the null check keeps a repeat call from building a second pipe.
        if (type != Type.Default && type != Type.City)
        {
            if (nextObstacle != null && nextObstacle.previousObstacle == this && connectorObject == null)
            {
                connectorObject = Factory.CreateConnector(this, nextObstacle);
            }
        }
        
    }
}
