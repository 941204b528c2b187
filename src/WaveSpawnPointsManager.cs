/*
 * Turns player input into wave shots across several spawn points. Start subscribes to InputManager
 * events and selects the first point. In Idle, a pointed-at terrain position selects the nearest
 * active point and aims it there. A button press starts that point gathering strength, but only if
 * GameManager reports waves left. While gathering, pointing only re-aims the selected point, and
 * the button release fires it and reports the shot to GameManager before returning to Idle.
 * Direction events aim the selected point in any state.
 */
using UnityEngine;
using VectorDraw;

public class WaveSpawnPointsManager : MonoBehaviour
{
    enum State
    {
        Idle,
        GatheringStrength
    }

    [SerializeField]
    WaveSpawnPoint[] waveSpawnPoints = null;

    State currentState = State.Idle;
    int currentSelectedSpawnPoint = -1;

    /// <summary>
    /// Returns null while nothing is selected (index -1) or when the index is outside the array.
    /// </summary>
    WaveSpawnPoint CurrentlySelectedSpawnpoint
    {
        get
        {
            if (currentSelectedSpawnPoint >= 0 && currentSelectedSpawnPoint < waveSpawnPoints.Length)
                return waveSpawnPoints[currentSelectedSpawnPoint];
            return null;
        }
    }

    [SerializeField]
    LayerMask inputHitMask;

    // Use this for initialization
    void Start ()
    {
        InputManager.OnWaveDirectionScreenPoint += InputManager_OnWaveDirectionScreenPoint;
        InputManager.OnWaveDirection += InputManager_OnWaveDirection;
        InputManager.OnWaveButtonDown += InputManager_OnWaveButtonDown;
        InputManager.OnWaveButtonUp += InputManager_OnWaveButtonUp;
        ChangeSelectedSpawnPoint(0);
    }

    private void InputManager_OnWaveButtonUp()
    {
        switch(currentState)
        {
            case State.Idle:
                break;
            case State.GatheringStrength:
                if (CurrentlySelectedSpawnpoint)
                {
                    CurrentlySelectedSpawnpoint.FireWave(); 
                    GameManager.Instance.WaveFired();

                }
                // Idle is restored even when no point is selected, so the next press can start
                // over.
                currentState = State.Idle;
                break;
            default:
                break;
        }
    }

    private void InputManager_OnWaveButtonDown()
    {
        switch(currentState)
        {
            case State.Idle:
                if (GameManager.Instance.HasWaves)
                {
                    if(CurrentlySelectedSpawnpoint)
                        CurrentlySelectedSpawnpoint.StartGatheringStrength();
                    // The state changes even without a selected point; the matching release then
                    // only resets it.
                    currentState = State.GatheringStrength;
                }
                break;
            case State.GatheringStrength:
                break;
            default:
                break;
        }
    }

    private void InputManager_OnWaveDirection(Vector3 direction)
    {
        if (CurrentlySelectedSpawnpoint)
            CurrentlySelectedSpawnpoint.AdjustDirection(direction);
    }

    private void InputManager_OnWaveDirectionScreenPoint(Vector3 screenPoint)
    {
        switch (currentState)
        {
            case State.Idle:
                Vector3 hitPoint;
                if (GameManager.Instance.HasWaves && RaycastInputAtTerrain(screenPoint, out hitPoint))
                {
                    int nearestSpawnpointIndex = -1;
                    float nearestSpawnpointMagnitude = float.PositiveInfinity;
                    for (int i = 0; i < waveSpawnPoints.Length; i++)
                    {
                        // Inactive or disabled points are skipped. If none is active, the index
                        // stays -1 and the selection is left as it was.
                        if (waveSpawnPoints[i].isActiveAndEnabled)
                        {
                            float magnitude = (hitPoint - waveSpawnPoints[i].transform.position).magnitude;
                            if (magnitude < nearestSpawnpointMagnitude)
                            {
                                nearestSpawnpointMagnitude = magnitude;
                                nearestSpawnpointIndex = i;
                            }
                        }
                    }

                    if (nearestSpawnpointIndex >= 0)
                    {
                        ChangeSelectedSpawnPoint(nearestSpawnpointIndex);

                        // adjust direction of spawnpoint to hitpoint
                        CurrentlySelectedSpawnpoint.AdjustDirection(hitPoint - waveSpawnPoints[nearestSpawnpointIndex].transform.position);
                    }
                }
                break;
            case State.GatheringStrength:
                // Neither the selection nor HasWaves is checked again here, so the point chosen at
                // press time keeps the shot and only its aim follows the pointer.
                if (RaycastInputAtTerrain(screenPoint, out hitPoint))
                {
                    CurrentlySelectedSpawnpoint.AdjustDirection(hitPoint - (waveSpawnPoints[currentSelectedSpawnPoint].transform.position));
                }
                break;
            default:
                break;
        }
    }

    bool RaycastInputAtTerrain(Vector3 screenPoint, out Vector3 hitPoint)
    {
        const int MAX_DISTANCE = 300;
        Ray ray = Camera.main.ScreenPointToRay(screenPoint);
        DebugDraw.Arrow(ray.origin, ray.origin + ray.direction * MAX_DISTANCE, Color.cyan); 
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo, MAX_DISTANCE, inputHitMask))
        {
            DebugDraw.Arrow(hitInfo.point, hitInfo.point + Vector3.up * 5, Color.red);
            hitPoint = hitInfo.point;
            // Flattening the hit onto the y = 0 plane keeps aim vectors level when the spawn point
            // also sits at height 0. The surrounding arrows only draw debug lines.
            hitPoint.y = 0;
            DebugDraw.Arrow(hitPoint, hitPoint + Vector3.up * 5, Color.magenta);
            return true;
        }
        hitPoint = new Vector3();
        return false;
    }

    void ChangeSelectedSpawnPoint(int selectIndex)
    {
        // Out-of-range indices and the current index are ignored, so picking the same point again
        // triggers no Deselected or Selected calls. The first call moves from -1, so there is
        // nothing to deselect.
        if (selectIndex >= 0
            && selectIndex < waveSpawnPoints.Length
            && selectIndex != currentSelectedSpawnPoint)
        {
            if (currentSelectedSpawnPoint >= 0)
                waveSpawnPoints[currentSelectedSpawnPoint].Deselected();

            currentSelectedSpawnPoint = selectIndex;
            waveSpawnPoints[currentSelectedSpawnPoint].Selected();
        }
    }
}
