/*
 * Renders the attached camera upside down by mirroring its projection on the y axis every frame,
 * and reverses backface culling only while this camera renders.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
[System.Serializable]
[UnityEngine.RequireComponent(typeof(UnityEngine.Camera))]
public class InvertCameraScript : MonoBehaviour
{
    public InvertCameraScript()
    {
    }

    public virtual void OnPreCull()
    {
        // Resetting first keeps the y flip from compounding frame after frame; the mirror also
        // reverses triangle winding, which the two GL calls below offset.
        camera.ResetWorldToCameraMatrix(); 
        camera.ResetProjectionMatrix(); 
        camera  .  projectionMatrix  = camera  .  projectionMatrix  *  Matrix4x4 . Scale ( new Vector3 (1, -1, 1) ); 
    }

    public virtual void OnPreRender()
    {
        GL  .  SetRevertBackfacing ( true ); 
    }

    public virtual void OnPostRender()
    {
        GL  .  SetRevertBackfacing ( false ); 
    }

    public virtual void Main()
    {
    }
}
