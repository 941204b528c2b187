// Stand-in for the Unity engine: keeps the geometry it is given; nothing is drawn.
namespace UnityEngine;

public class Mesh : Object
{
    public Vector3[] vertices;
    public int[] triangles;
    public Vector2[] uv;
    public Color[] colors;
    public Vector3[] normals;
}
