/*
 * Gives a subclass an empty Mesh shown through a MeshFilter and MeshRenderer added at Awake, with
 * optional scrolling of the main texture each frame. Subclasses fill the mesh by implementing
 * GenerateMesh.
 */
using UnityEngine;

public abstract class BaseMeshGenerator : MonoBehaviour
{
    public Material materialPrefab;
    public bool doUvscroll;
    public Vector2 uvScrollSpeed = Vector2.zero;

    protected Mesh mMesh;
    protected MeshFilter mMeshFilter;
    protected MeshRenderer mRenderer;
    protected Material mMaterial;

    protected void Awake()
    {
        mMesh = new Mesh();
        mMesh.name = "Initialized Mesh";
        mMeshFilter = gameObject.AddComponent<MeshFilter>();
        mMeshFilter.mesh = mMesh;

        mRenderer = gameObject.AddComponent<MeshRenderer>();
        mRenderer.sharedMaterial = materialPrefab;
        // This is the shared material, so the offset written in LateUpdate applies to every
        // renderer that uses materialPrefab.
        mMaterial = mRenderer.sharedMaterial;
    }

    protected void LateUpdate()
    {
        if (doUvscroll)
            mMaterial.SetTextureOffset("_MainTex", mMaterial.GetTextureOffset("_MainTex") + uvScrollSpeed * Time.deltaTime);
    }

    protected abstract void GenerateMesh();

}
