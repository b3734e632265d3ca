/*
 * Each frame it hides every MeshRenderer in the scene, then re-enables only those inside the main
 * camera's view frustum and nearer than distanceMax.
 */
using System.Collections.Generic;
using UnityEngine;

public class VisibleRender : MonoBehaviour
{
    [SerializeField] private float distanceMax = 130f;

    private List<MeshRenderer> visibleRenderers = new List<MeshRenderer>();

    private void Update() 
    {
        FindObjects();
    }

    private void FindObjects()
    {
        MeshRenderer[] meshRenderers = FindObjectsOfType<MeshRenderer>();

        foreach(MeshRenderer r in meshRenderers)
        {
            r.enabled = false;
        }

        // The list is rebuilt from scratch each frame, so it holds only this frame's visible
        // renderers.
        visibleRenderers.Clear();

        for(int i = 0; i < meshRenderers.Length; i++)
        {
            if (IsVisible(meshRenderers[i]))
            {
                visibleRenderers.Add(meshRenderers[i]);
            }
        }

        foreach(MeshRenderer r in visibleRenderers)
        {
            r.enabled = true;
        }
    }

    private bool IsVisible(MeshRenderer renderer)
    {
        // Distance uses the renderer's transform position, not its bounds. Example: with the
        // default 130, a large mesh whose pivot is 140 units away stays hidden even if part of it
        // is close.
        return(GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(Camera.main), renderer.bounds) && Vector3.Distance(Camera.main.transform.position, renderer.transform.position) < distanceMax);
    }
}
