// Stand-in for the Unity engine: an orthographic camera; the host sets its screen size in pixels.
using System.Linq;

namespace UnityEngine;

public class Camera : Behaviour
{
    public float orthographicSize = 5;
    public int pixelWidth = 800;
    public int pixelHeight = 600;

    public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.isActiveAndEnabled);

    public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);

    public Ray ScreenPointToRay(Vector3 position)
    {
        var viewport = ScreenToViewportPoint(position);
        var height = 2 * orthographicSize;
        return new Ray(transform.position + transform.right * ((viewport.x - 0.5f) * height * pixelWidth / pixelHeight)
            + transform.up * ((viewport.y - 0.5f) * height), transform.forward);
    }
}
