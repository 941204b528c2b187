using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fan of segments launched from one origin; segments move outward radially and the fan is
/// re-subdivided whenever spacing grows past maxWidthPerSegment.
/// </summary>
public class Wave : MonoBehaviour
{
    /// <summary>
    /// Read-only view of a segment handed to the mesh generator; it reads the live transform and
    /// strength on each access, so values track the segment.
    /// </summary>
    public struct WaveSegmentInfo
    {
        WaveSegment segment;

        public WaveSegmentInfo(WaveSegment segment)
        {
            this.segment = segment;
        }

        public Vector3 Position { get { return segment.transform.position; } }
        public float Strength { get { return segment.CurrentStrength; } }
    }

    enum State
    {
        Uninitialized,
        Rolling,
        Dead
    }

    [SerializeField]
    WaveSegment waveSegmentPrefab = null;

    public float WaveSegmentWidth
    {
        get; private set;
    }
    public float WaveWidth { get; private set; }
    public float MaxLiveDuration { get; private set; }
    public float RemainingLiveDuration { get; private set; }
    public float RemainingLiveDurationNormalized
    {
        get
        {
            // Divides by MaxLiveDuration, which is only set in StartWave; before that it is zero
            // and the result is NaN or infinity.
            return RemainingLiveDuration / MaxLiveDuration;
        }
    }

    State currentState = State.Uninitialized;
    Vector3 origin;
    float centerOffset = 0;

    [SerializeField]
    int initialWaveSegmentCount = 3;
    [SerializeField]
    float maxWidthPerSegment= 1.5f;

    List<WaveSegment> waveSegments = new List<WaveSegment>(20);
    List<WaveSegmentInfo> waveSegmentInfos = new List<WaveSegmentInfo>(20);

    // Use this for initialization
    void Start() {
        
    }
	
	// Update is called once per frame
	void Update () {
        switch (currentState)
        {
            case State.Uninitialized:
                break;
            case State.Rolling:
                RemainingLiveDuration -= Time.deltaTime;
                
                // update new wave mesh width information
                CalculateWaveWidth();
                // estimate possible wave segment width with new wave mesh width
                CalculateWaveSegmentWidth(waveSegments.Count);
                
                // after the segments have been moved, 
                // check if we need to add new segments
                if(WaveSegmentWidth > maxWidthPerSegment)
                {
                    // Putting one segment between every neighbouring pair turns n segments into
                    // 2n-1, e.g. 3 becomes 5 and 5 becomes 9.
                    int newSegmentCount = waveSegments.Count * 2 - 1;

                    // recalculate segment width to check for further adding
                    CalculateWaveSegmentWidth(newSegmentCount);
                    
                    // update center offset with new segment count
                    centerOffset = (newSegmentCount - 1) / 2.0f;
                    
                    // Each insert shifts later entries by one, so stepping by 2 lands on the next
                    // original left neighbour; Count is read again every pass and grows with each
                    // insert.
                    for (int i = 0; i < waveSegments.Count - 1; i += 2)
                    {
                        InsertSegment(i);
                    }
                }

                // The strength fall-off in WaveSegment reads the normalized remaining time, so the
                // wave is removed once that reaches zero.
                if(RemainingLiveDuration <= 0)
                {
                    GameManager.Instance.WaveDied();
                    Destroy(gameObject);
                }

                break;
            case State.Dead:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Arc length of the fan: the radius is the farthest segment, and the angle is the one between
    /// the first and last segments as seen from the origin. Needs at least one segment.
    /// </summary>
    void CalculateWaveWidth()
    {
        // determine farest segment from origin
        float max = 0;
        // we do not include first segment for calculating max (we do not call it 'oldMax' in the case all segments are at origin -> no wave)
        for (int i = 1; i < waveSegments.Count; i++)
        {
            float current = (waveSegments[i].transform.position - origin).magnitude;
            if (current > max)
                max = current;
        }
        // With 45 degrees and radius 2, the width is 2*pi*2*45/360, about 1.57.
        float radius = max;
        // determine angle between first and last segment
        Vector3 dir1 = (waveSegments[0].transform.position - origin).normalized;
        Vector3 dir2 = (waveSegments[waveSegments.Count - 1].transform.position - origin).normalized;
        float angle = Vector3.Angle(dir1, dir2);
        // calculate full sphere cut
        WaveWidth = 2 * Mathf.PI * radius * angle / 360;

    }
    /// <summary>
    /// Spacing between neighbours: n segments leave n-1 gaps. A count of 1 divides by zero.
    /// </summary>
    void CalculateWaveSegmentWidth(int segmentCount)
    {
        WaveSegmentWidth = WaveWidth / (segmentCount - 1);
    }

    /// <summary>
    /// Order matters: WaveWidth, WaveSegmentWidth and centerOffset have to be set before AddSegment
    /// uses them to place segments, and before StartRolling reads WaveWidth.
    /// </summary>
    internal void StartWave(Vector3 origin, float distanceFromOrigin, float currentWaveStrength, float angleOfWave, float startWaveSpeedPerSecond, float maxWaveLiveDuration)
    {
        this.origin = origin;
        MaxLiveDuration = maxWaveLiveDuration;
        RemainingLiveDuration = MaxLiveDuration;
        WaveWidth = 2 * Mathf.PI * distanceFromOrigin * angleOfWave / 360;
        // Like the later spacing, n segments leave n-1 gaps, so the first fan spans about angleOfWave.
        CalculateWaveSegmentWidth(initialWaveSegmentCount);
        centerOffset = (initialWaveSegmentCount - 1) / 2.0f;

        // With no segments the wave stays Uninitialized, so Update never ages or removes it.
        if (initialWaveSegmentCount > 0)
            currentState = State.Rolling;

        for (int i = 0; i < initialWaveSegmentCount; i++)
        {
            AddSegment(i, distanceFromOrigin, currentWaveStrength, startWaveSpeedPerSecond);
        }

        // generate wave mesh
        WaveMeshGenerator meshGenerator = GetComponent<WaveMeshGenerator>();
        if(meshGenerator != null)
            meshGenerator.GenerateMesh(origin, ref waveSegmentInfos);
    }
    /// <summary>
    /// Places the segment on the starting arc: it is offset sideways by its slot relative to the
    /// centre, then pushed back out to distanceFromOrigin, so every segment starts at the same
    /// radius.
    /// </summary>
    void AddSegment(int index, float distanceFromOrigin, float currentWaveStrength, float startWaveSpeedPerSecond)
    {
        WaveSegment newWaveSegment = GetNewSegment();

        newWaveSegment.transform.parent = transform;
        newWaveSegment.transform.localRotation = Quaternion.identity;

        // move segment in new parent space
        Vector3 localPosOffset = transform.forward * distanceFromOrigin + transform.right * WaveSegmentWidth * (index - centerOffset);
        newWaveSegment.transform.position = origin + localPosOffset.normalized * distanceFromOrigin;

        FinalizeAddingSegment(newWaveSegment, currentWaveStrength, startWaveSpeedPerSecond);
    }
    /// <summary>
    /// Puts a new segment between index and index+1. The weights favour the stronger neighbour for
    /// strength and speed, and the weaker one for distance and position. If both strengths are
    /// zero, the weight stays at 0.5, which avoids dividing by zero.
    /// </summary>
    void InsertSegment(int index)
    {
        // average strength and speed of neighbours
        // balanced with number of neighbour points, and then get new segment strength
        float neighbourStrength1 = waveSegments[index].CurrentStrength;
        float neighbourStrength2 = waveSegments[index + 1].CurrentStrength;
        float balance = 0.5f;
        if (neighbourStrength1 > 0.0f || neighbourStrength2 > 0.0f)
            balance = neighbourStrength1 / (neighbourStrength1 + neighbourStrength2);
        float newStrength = Mathf.Lerp(neighbourStrength1, neighbourStrength2, 1.0f - balance);
        float newSpeed = Mathf.Lerp(waveSegments[index].CurrentSpeedPerSecond, waveSegments[index + 1].CurrentSpeedPerSecond, 1.0f - balance);

        float neighbourDistance1 = (origin - waveSegments[index].transform.position).magnitude;
        float neighbourDistance2 = (origin - waveSegments[index + 1].transform.position).magnitude;
        float newDistance = Mathf.Lerp(neighbourDistance1, neighbourDistance2, balance);

        Vector3 directionVector = Vector3.Lerp(waveSegments[index].transform.position, waveSegments[index + 1].transform.position, balance);
        Vector3 normalFromOrigin = (directionVector - origin).normalized;
        // The point is re-projected onto the line from the origin so the new segment sits on the
        // arc instead of on the chord between its neighbours.
        Vector3 newPosition = origin + normalFromOrigin * newDistance;


        // making new segment
        WaveSegment newWaveSegment = GetNewSegment();
        newWaveSegment.transform.position = newPosition;

        // Goes in at index+1 so the lists keep their left-to-right order, which the width
        // calculation and the mesh depend on.
        FinalizeAddingSegment(newWaveSegment, newStrength, newSpeed, index + 1);
    }
    
    WaveSegment GetNewSegment()
    {
        WaveSegment newWaveSegment = GameObject.Instantiate(waveSegmentPrefab.gameObject).GetComponent<WaveSegment>();
        newWaveSegment.transform.parent = transform;

        return newWaveSegment;
    }

    /// <summary>
    /// An index of -1 appends the segment; any other index inserts it. Segments and their infos are
    /// always kept in step, so the same index refers to the same segment in both lists.
    /// </summary>
    void FinalizeAddingSegment(WaveSegment segment, float currentWaveStrength, float startWaveSpeedPerSecond, int index = -1)
    {
        // let it roll. yehhaaaa!
        Vector3 normalFromOrigin = (segment.transform.position - origin).normalized;
        segment.StartRolling(this, normalFromOrigin, currentWaveStrength, startWaveSpeedPerSecond);

        // save in segment collection
        WaveSegmentInfo segmentInfo = new WaveSegmentInfo(segment);
        if (index >= 0)
        {
            waveSegments.Insert(index, segment);
            waveSegmentInfos.Insert(index, segmentInfo);

        }
        else
        {
            waveSegments.Add(segment);
            waveSegmentInfos.Add(segmentInfo);
        }
    }
}
