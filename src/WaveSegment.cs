/*
 * Moves one piece of a wave outward from the wave's origin while its strength wears down.
 * StartRolling must run first: it links the parent Wave and fixes the direction, strength and
 * speed, and until then Update does nothing. Each rolling frame the piece steps along its
 * direction and stretches its x scale to the parent's WaveSegmentWidth. It also loses strength
 * according to how much of the parent's lifetime has passed, plus a drag once it has touched the
 * shore. Contact with an Obstacle or Shore trigger deals damage and cuts strength and speed.
 */
using UnityEngine;

public class WaveSegment : MonoBehaviour
{
    enum State
    {
        Uninitialized,
        Rolling,
        Dead
    }

    // damage modifyer
    const int DAMAGE = 50;

    [SerializeField]
    AnimationCurve strengthFallOffCurve = new AnimationCurve(new Keyframe(0, 0.1f), new Keyframe(1, 0.1f));
    [SerializeField]
    AnimationCurve timeFallOffCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    [SerializeField]
    float continuoseDragAfterHittingShore = 0.3f;

    float currentStrength;
    public float CurrentStrength
    {
        get
        {
            return currentStrength;
        }
        private set
        {
            currentStrength = Mathf.Max(0, value);
        }
    }
    public float CurrentSpeedPerSecond { get; private set; }

    Vector3 direction;
    Wave parentWave;

    float initialWaveWidth;
    float initialStrength;
    float normalFalloffFactorLastFrame = 0;

    bool hitTheShore = false;

    State currentState = State.Uninitialized;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		switch(currentState)
        {
            case State.Uninitialized:
                break;
            case State.Rolling:
                AdjustPositionAndOrientation();

                float falloffFactor = 0;
                // Once the parent's remaining life reaches zero or below, the time falloff stays
                // 0, so only the shore drag can still lower strength.
                if (parentWave.RemainingLiveDurationNormalized > 0)
                    falloffFactor = timeFallOffCurve.Evaluate(1 - (parentWave.RemainingLiveDurationNormalized));

                // The loss per second is half the curve value plus the shore drag. With the
                // default linear curve and half the lifetime gone, Evaluate(0.5) gives 0.5, so the
                // loss is 0.25 per second, or 0.55 after a shore hit. The CurrentStrength setter
                // keeps the result at 0 or above.
                float normalFalloffFactor = (falloffFactor / 2 + (hitTheShore ? continuoseDragAfterHittingShore : 0)) * Time.deltaTime;

                // adjust current strength by calculated reduction
                if (normalFalloffFactor > 0)
                    CurrentStrength -= normalFalloffFactor;

                break;
            case State.Dead:
                break;
            default:
                break;
        }
	}

    public void StartRolling(Wave parentWave, Vector3 normalFromOrigin, float currentWaveStrength, float startWaveSpeedPerSecond)
    {
        this.parentWave = parentWave;
        initialWaveWidth = parentWave.WaveWidth;
        
        direction = normalFromOrigin;
        CurrentStrength = currentWaveStrength;
        initialStrength = currentWaveStrength;
        CurrentSpeedPerSecond = startWaveSpeedPerSecond;
        currentState = State.Rolling;

        normalFalloffFactorLastFrame = 0;

        AdjustPositionAndOrientation();
    }

    void AdjustPositionAndOrientation()
    {
        // update position
        transform.position += direction * CurrentSpeedPerSecond * Time.deltaTime;

        // update orientation
        transform.forward = direction;

        // update scale
        transform.localScale = new Vector3(parentWave.WaveSegmentWidth, 1, 1);
    }

    private void OnTriggerEnter(Collider other)
    {
        bool hitShore = other.CompareTag("Shore");

        if (other.CompareTag("Obstacle") || hitShore)
        {
            Destructable destructable = other.GetComponent<Destructable>();
            if (destructable && !destructable.isDead)
            {
                // Damage is strength times DAMAGE, truncated to an int, so a strength of 0.7 deals
                // 35.
                destructable.Damage((int)(CurrentStrength * DAMAGE));
            }

            Obstacle obstacle = other.GetComponent<Obstacle>();
            if (obstacle && !obstacle.isDead)
            {
                CurrentStrength = Mathf.Max(0, CurrentStrength - obstacle.WaveStrengthReduction);
                CurrentSpeedPerSecond = Mathf.Max(0, CurrentSpeedPerSecond - obstacle.WaveSpeedReduction);
            }
        }

        // hitTheShore only ever becomes true here and StartRolling does not clear it, so the extra
        // drag lasts for the rest of the segment's life.
        if (hitShore)
            hitTheShore = hitShore;
    }
}
