// Stand-in for the Unity engine: draws nothing; keeps its material and whether it is shown.
namespace UnityEngine;

public class Renderer : Component
{
    public bool enabled = true;
    public Material sharedMaterial;

    public Material material { get => sharedMaterial; set => sharedMaterial = value; }
}
