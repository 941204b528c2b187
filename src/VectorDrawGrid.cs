/*
 * Draws two editor gizmo grids: one at this transform using its right and up axes scaled by 10 and
 * 5, and one from four assigned transforms.
 */
using System;
using VectorDraw;
using UnityEngine;

public class VectorDrawGrid : MonoBehaviour
{
    public Transform transform_X_A;
    public Transform transform_X_B;
    public Transform transform_Y_A;
    public Transform transform_Y_B;

    public int xGrid = 10;
    public int yGrid = 10;

    private void OnDrawGizmos()
    {
        // Any exception, such as one from an unassigned transform, is caught and ignored.
        try
        {
            GizmoDraw.Grid(transform.position, transform.right * 10, transform.up * 5, xGrid, yGrid, Color.yellow);
            GizmoDraw.Grid(transform_X_A.position, transform_X_B.position, transform_Y_A.position, transform_Y_B.position, xGrid, yGrid, Color.white);
        }
        catch (Exception)
        {

        }
    }
}
