/*
 * Turns keyboard, mouse and first-touch input into static events: a press/release pair, a screen
 * point for aiming, and a normalized ground-plane direction from the axes. Awake clears every
 * event, so subscriptions made before it runs are lost. Mouse and touch are read only while
 * something listens to OnWaveDirectionScreenPoint and no UI object is selected. Touch is reached
 * only when no mouse is present.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class InputManager : MonoBehaviour
{
    public static event Action OnWaveButtonDown;
    public static event Action OnWaveButtonUp;
    public static event Action<Vector3> OnWaveDirectionScreenPoint;
    public static event Action<Vector3> OnWaveDirection;

    // Use this for initialization
    void Awake()
    {
        OnWaveButtonDown = null;
        OnWaveButtonUp = null;
        OnWaveDirectionScreenPoint = null;
        OnWaveDirection = null;
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetButtonDown("Jump") && OnWaveButtonDown != null)
            OnWaveButtonDown();
        if (Input.GetButtonUp("Jump") && OnWaveButtonUp != null)
            OnWaveButtonUp();

        if (Input.mousePresent && OnWaveDirectionScreenPoint != null && EventSystem.current.currentSelectedGameObject == null)
        {
            var viewPoint = Camera.main.ScreenToViewportPoint(Input.mousePosition);
            // The point is sent only while the cursor lies inside the viewport, 0 to 1 on both
            // axes; a cursor left of the game view gives x below 0 and sends nothing.
            if (viewPoint.x >= 0 && viewPoint.x <= 1 && viewPoint.y >= 0 && viewPoint.y <= 1)
                OnWaveDirectionScreenPoint(Input.mousePosition);

            if (Input.GetMouseButtonDown(0))
            OnWaveButtonDown();
            if (Input.GetMouseButtonUp(0))
                OnWaveButtonUp();
        }
        else if (Input.touchSupported && OnWaveDirectionScreenPoint != null && Input.touches.Length > 0 && EventSystem.current.currentSelectedGameObject == null)
        {
            switch (Input.touches[0].phase)
            {
                case TouchPhase.Began:
                    // The touch point is sent both before and after the press event, so point
                    // listeners run on either side of the press handlers.
                    EvaluateTouchInputPosition();
                    OnWaveButtonDown();
                    EvaluateTouchInputPosition();
                    break;
                case TouchPhase.Stationary:
                case TouchPhase.Moved:
                    EvaluateTouchInputPosition();
                    break;
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    EvaluateTouchInputPosition();
                    OnWaveButtonUp();
                    EvaluateTouchInputPosition();

                    break;
                default:

                    break;
            }


        }


        if (OnWaveDirection != null)
        {
            // Axis values closer than 0.01 to zero count as rest, so only a real tilt sends a
            // direction; Horizontal 1 and Vertical 1 give (1,0,1), normalized to about
            // (0.71,0,0.71).
            if (Input.GetAxis("Horizontal").AlmostNotEquals(0, 0.01f) || Input.GetAxis("Vertical").AlmostNotEquals(0, 0.01f))
            {
                var dir = Input.GetAxis("Horizontal") * Vector3.right + Input.GetAxis("Vertical") * Vector3.forward;

                OnWaveDirection(dir.normalized);
            }
        }
    }

    void EvaluateTouchInputPosition(int touchIndex = 0)
    {
        var viewPoint = Camera.main.ScreenToViewportPoint(Input.touches[0].position);
        if (viewPoint.x >= 0 && viewPoint.x <= 1 && viewPoint.y >= 0 && viewPoint.y <= 1)
            OnWaveDirectionScreenPoint(Input.touches[0].position);
    }
}
