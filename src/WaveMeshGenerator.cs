/*
 * Rebuilds a ribbon mesh every frame behind a wave front. Each segment's position gives a front
 * vertex, and a second vertex is set back toward the origin by the segment's strength, reaching
 * further as the wave ages. GenerateMesh(origin, wave) must be called first to hand over the
 * segment list and reset the age. The list is stored as a reference, so changes to it show in the
 * next rebuild.
 */
using VectorDraw;
using System.Collections.Generic;
using UnityEngine;

public class WaveMeshGenerator : BaseMeshGenerator
{
    private Vector3 mOrigin;
    private List<Wave.WaveSegmentInfo> mWaveInfo;

    public float strengthMultiplicator = 10;

    public Color baseVertexColor = Color.white;

    private Vector3[] vertices;
    private Color[] vertexColors;
    private Vector3 direction;
    private int[] tris;
    private Vector2[] uvs;
    private Vector3[] normals;

    private float lifetime = 0;
    /// <summary>
    /// The added depth stops growing once lifetimeNormalized reaches 1 at 30 seconds.
    /// </summary>
    private const float MAXLIFETIME = 30;

    public void GenerateMesh(Vector3 origin, ref List<Wave.WaveSegmentInfo> wave)
    {
        mOrigin = origin;
        mWaveInfo = wave;
        lifetime = 0;
    }

    public void UpdateOrigin(Vector3 origin)
    {
        mOrigin = origin;
    }

    private void Update()
    {
        lifetime += Time.deltaTime;

        GenerateMesh();
    }

    protected override void GenerateMesh()
    {
        var lifetimeNormalized = Mathf.Clamp01(lifetime / MAXLIFETIME);

        // Front vertices take indices 0..n-1 and back vertices n..2n-1; each of the n-1 gaps
        // between neighbours gets two triangles.
        var vertexCount = mWaveInfo.Count * 2;
        var trisCount = (mWaveInfo.Count - 1) * 6;

        if (vertexCount <= 0)
        {
            Debug.Log("Nothing to show ..");
            return;
        }

        vertices = new Vector3[vertexCount];
        vertexColors = new Color[vertexCount];
        for (var i = 0; i < mWaveInfo.Count; i++)
        {
            vertices[i] = transform.InverseTransformPoint(mWaveInfo[i].Position);
            direction = vertices[i] - transform.InverseTransformPoint(mOrigin);
            // Strength 0.5 at age 15 seconds (normalized 0.5) with multiplier 10 puts the back
            // vertex 0.5*10*(1+2.5) = 17.5 units behind the front one.
            vertices[mWaveInfo.Count + i] = vertices[i] - direction.normalized * mWaveInfo[i].Strength * strengthMultiplicator * (1 + (lifetimeNormalized * 5));

            // Alpha is zero at both ends of the ribbon and equals the segment strength elsewhere,
            // so the ends fade out.
            vertexColors[i] = vertexColors[mWaveInfo.Count + i] = baseVertexColor * new Color(1, 1, 1, i == 0 || i + 1 == mWaveInfo.Count ? 0 : mWaveInfo[i].Strength);
        }

        //Debugging/ShaderDev relevant
        var positionList = new Vector3[mWaveInfo.Count];
        for (int i = 0; i < positionList.Length; i++)
        {
            positionList[i] = mWaveInfo[i].Position;
        }

        DebugDraw.SimplePath(positionList, new Color(1, 1, 1, .2f));

        tris = new int[trisCount];
        for (var i = 0; i < mWaveInfo.Count - 1; i++)
        {
            // Quad i uses front i, i+1 and back i+1, i; with n 4, the first quad is triangles
            // 0,1,5 and 0,5,4.
            tris[i * 6] = i;
            tris[i * 6 + 1] = i + 1;
            tris[i * 6 + 2] = mWaveInfo.Count + i + 1;

            tris[i * 6 + 3] = i;
            tris[i * 6 + 4] = mWaveInfo.Count + i + 1;
            tris[i * 6 + 5] = mWaveInfo.Count + i;

        }
        uvs = new Vector2[vertexCount];
        for (var i = 0; i < mWaveInfo.Count; i++)
        {
            // U alternates 0 and 1, so the texture spans each segment and is mirrored on every
            // other one. V is 1 on the front edge and 0 on the back.
            if (i % 2 == 0)
            {
                uvs[i] = Vector2.up;
                uvs[mWaveInfo.Count + i] = Vector2.zero;
            }
            else
            {
                uvs[i] = Vector2.up + Vector2.right;
                uvs[mWaveInfo.Count + i] = Vector2.right;
            }
        }

        normals = new Vector3[vertexCount];
        for (int i = 0; i < normals.Length; i++)
            normals[i] = Vector3.up;

        mMesh.vertices = vertices;
        mMesh.triangles = tris;
        mMesh.uv = uvs;
        mMesh.colors = vertexColors;
        mMesh.normals = normals;
    }
}
