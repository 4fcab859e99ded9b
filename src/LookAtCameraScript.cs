/*
 * Turns this object every frame to face the object named "Main Camera", which is looked up once in
 * Start.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
[System.Serializable]
public class LookAtCameraScript : MonoBehaviour
{
    public GameObject main_cam ;

    public LookAtCameraScript()
    {
    }

    public virtual void Start()
    {
        main_cam = GameObject . Find ( "Main Camera" ); 
    }

    public virtual void Update()
    {
        // If no such object existed at Start, the object keeps its rotation.
        if ( main_cam  !=  null )
        {
            transform . LookAt ( main_cam.transform ); 
        }
    }

    public virtual void Main()
    {
    }
}
