/*
 * A place that waves are fired from. Selected and Deselected swap the renderers' materials and
 * show or hide a radial aim image. After StartGatheringStrength, Update grows the strength up to
 * maxWaveStrength and shows it by scaling that image. FireWave then spawns a Wave turned like this
 * point, starts it with that strength and returns to Idle.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaveSpawnPoint : MonoBehaviour
{
    enum State
    {
        Idle,
        GatheringStrength
    }

    [SerializeField]
    Wave wavePrefab = null;
    [SerializeField]
    Renderer[] visualElements = null;
    [SerializeField]
    Material unselectedMaterial = null;
    [SerializeField]
    Material selectedMaterial = null;
    [SerializeField]
    Image radialAimImage = null;

    [SerializeField]
    float strengthGrowthPerSecondOfButtonPress = 0.1f;
    [SerializeField]
    float startWaveStrength = 0.1f;
    [SerializeField]
    float maxWaveStrength = 0.7f;
    [SerializeField]
    float startWaveDistanceFromEpicenter = 2;
    [SerializeField]
    float angleOfWave = 45;
    [SerializeField]
    float maxWaveLiveDuration = 5;

    float currentWaveStrength;
    float startWaveSpeedPerSecond = 10;

    State currentState = State.Idle;
    Wave currentWave = null;
    
    // Use this for initialization
    void Awake () {
        Deselected();

        // fillAmount is the share of a full circle, so 45 degrees fills 0.125. The z rotation of
        // half the angle offsets the arc by half its span.
        radialAimImage.transform.localEulerAngles = new Vector3(radialAimImage.transform.localEulerAngles.x
                                                              , radialAimImage.transform.localEulerAngles.y
                                                              , angleOfWave / 2);
        radialAimImage.fillAmount = angleOfWave / 360;
	}
	
	// Update is called once per frame
	void Update ()
    {
        switch (currentState)
        {
            case State.Idle:
                break;
            case State.GatheringStrength:
                // With the defaults, strength climbs by 0.1 per second from 0.1 and stops at 0.7
                // after six seconds.
                currentWaveStrength += strengthGrowthPerSecondOfButtonPress * Time.deltaTime;
                currentWaveStrength = Mathf.Min(maxWaveStrength, currentWaveStrength);

                AdjustRadialImageToCurrentStrength();
                break;
            default:
                break;
        }
	}

    public void Selected()
    {
        foreach (Renderer r in visualElements)
        {
            r.material = selectedMaterial;
        }

        radialAimImage.enabled = true;

        currentWaveStrength = startWaveStrength;
        AdjustRadialImageToCurrentStrength();
    }
    public void Deselected()
    {
        foreach (Renderer r in visualElements)
        {
            r.material = unselectedMaterial;
        }

        radialAimImage.enabled = false;
    }

    public void StartGatheringStrength()
    {
        currentState = State.GatheringStrength;
        currentWaveStrength = startWaveStrength;
    }
    public void AdjustDirection(Vector3 direction)
    {
        transform.forward = direction;
    }
    public void FireWave()
    {
        // Parenting with zero local angles and then unparenting leaves the wave with this point's
        // world rotation. StartWave lays out segments from the wave's forward and right vectors,
        // so this must happen before it.
        Wave newWave = GameObject.Instantiate(wavePrefab.gameObject).GetComponent<Wave>();
        newWave.transform.parent = transform;
        newWave.transform.localEulerAngles = Vector3.zero;

        // parent is just temporary till wave object is loads
        newWave.transform.parent = null;

        // start wave
        newWave.StartWave(transform.position, startWaveDistanceFromEpicenter, currentWaveStrength, angleOfWave, startWaveSpeedPerSecond, maxWaveLiveDuration);

        currentState = State.Idle;
        currentWaveStrength = startWaveStrength;
    }

    void AdjustRadialImageToCurrentStrength()
    {
        // The scale is 0.1 above the strength: 0.2 at the start value and 0.8 at the default
        // maximum.
        float goalScale = 0.1f + currentWaveStrength;
        radialAimImage.transform.localScale = new Vector3(goalScale, goalScale, goalScale);
    }
}
