// Stand-in for the Unity engine: the renderer of a mesh.
namespace UnityEngine;

public class MeshRenderer : Renderer
{
}
