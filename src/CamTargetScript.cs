/*
 * Positions a camera pivot object each frame. By default it copies the pose of the truck held by
 * the TruckScript on _MAIN and then moves to one of seven preset offsets in the truck's own axes.
 * F9 switches to a free mode, where the arrow and page keys fly the pivot along the main camera's
 * axes. Choosing a preset with keys 1 to 7 raises a one-shot init flag, which Set_CamPos consumes
 * to tell the CamMouseOrbit on Main Camera which yaw to look from. Start must run first, because
 * the other methods use the references it finds.
 */
using System;
using UnityEngine;

[Serializable]
public class CamTargetScript : MonoBehaviour
{
    private TruckScript truck_script;
    private GameObject cam;
    public CamMouseOrbit orbit_script;
    public GameObject target;
    /// <summary>
    /// Preset number from 1 to 7. Any other value gives the pivot no offset and the orbit no yaw.
    /// </summary>
    public int cam_pos;
    /// <summary>
    /// Set when a preset key is pressed and cleared once Set_CamPos has passed that preset's yaw to
    /// the orbit, so the yaw is applied only once per key press.
    /// </summary>
    public bool init;
    /// <summary>
    /// Copied into truck_script.cam_free on every toggle.
    /// </summary>
    public bool cam_free;
    private GameObject cam_free_target;

    public virtual void Start()
    {
        cam_free = false;
        cam_free_target = new GameObject("cam_free_target");

        truck_script = (TruckScript)GameObject.Find("_MAIN").GetComponent(typeof(TruckScript));    
        cam = GameObject.Find("Main Camera");
        orbit_script = (CamMouseOrbit)cam.GetComponent(typeof(CamMouseOrbit));

        cam_pos = 1;
    }

    /// <summary>
    /// Runs in LateUpdate, after Update, so the truck has already moved this frame when its pose is
    /// copied.
    /// </summary>
    public virtual void LateUpdate()
    {
        // Keys are ignored while a menu is open. The free-mode early return is inside this check,
        // so with a menu open the pivot still snaps to the truck, even in free mode.
        if (!Menu.IsAnyVisible())
        {
            if (Input.GetKeyDown(KeyCode.F9))
            {
                if (cam_free)
                    cam_free = false;
                else
                    cam_free = true;

                Debug.Log("cam_free: " + cam_free);
                truck_script.cam_free = cam_free;

                if (cam_free)
                {
                    cam_free_target = target;
                    target = cam_free_target;
                    // Free mode lets the orbit pitch anywhere from straight down to straight up.
                    // Following mode holds it between 5 and 50.
                    orbit_script.yMinLimit = -90;
                    orbit_script.yMaxLimit = 90;
                }
                else
                {
                    target = truck_script.objTruck;
                    orbit_script.yMinLimit = 5;
                    orbit_script.yMaxLimit = 50;
                }
            }

            if (cam_free)
            {
                // Speed in units per second, scaled by deltaTime. For example, at 50 fps the step
                // is 20 × 0.02 = 0.4 units per frame.
                float v = 20f;
                if (Input.GetKey(KeyCode.RightShift))
                    v = 50f;

                // Moves relative to the main camera's axes, so the Up arrow always moves the pivot
                // toward wherever the camera is facing.
                if (Input.GetKey(KeyCode.PageUp))
                    transform.Translate(0, v * Time.deltaTime, 0, Camera.main.transform);  
                if (Input.GetKey(KeyCode.PageDown))     
                    transform.Translate(0, -v * Time.deltaTime, 0, Camera.main.transform);  

                if (Input.GetKey(KeyCode.UpArrow))
                    transform.Translate(0, 0, v * Time.deltaTime, Camera.main.transform);  
                if (Input.GetKey(KeyCode.DownArrow))
                    transform.Translate(0, 0, -v * Time.deltaTime, Camera.main.transform);  
                
                if (Input.GetKey(KeyCode.LeftArrow))                        
                    transform.Translate(-v * Time.deltaTime, 0, 0, Camera.main.transform);  
                if (Input.GetKey(KeyCode.RightArrow))
                    transform.Translate(v * Time.deltaTime, 0, 0, Camera.main.transform);              
            }


            // Free mode stops here, so the pivot is not pulled back onto the truck.
            if (cam_free)
                return;

            // Holding LeftAlt blocks the preset keys.
            if (!Input.GetKey(KeyCode.LeftAlt))
            {
                if (Input.GetKeyDown(KeyCode.Alpha1))
                {
                    cam_pos = 1;
                    init = true;
                }
                if (Input.GetKeyDown(KeyCode.Alpha2))
                {
                    cam_pos = 2;
                    init = true;
                }
                if (Input.GetKeyDown(KeyCode.Alpha3))
                {
                    cam_pos = 3;
                    init = true;
                }
                if (Input.GetKeyDown(KeyCode.Alpha4))
                {
                    cam_pos = 4;
                    init = true;
                }
                if (Input.GetKeyDown(KeyCode.Alpha5))
                {
                    cam_pos = 5;
                    init = true;
                }
                if (Input.GetKeyDown(KeyCode.Alpha6))
                {
                    cam_pos = 6;
                    init = true;
                }
                if (Input.GetKeyDown(KeyCode.Alpha7))
                {
                    cam_pos = 7;
                    init = true;
                }
            }
        }

        // Read again every frame, so a change of truck is picked up at once.
        target = truck_script.objTruck;

        if (target == null)
            return;

        // The pose is reset before Set_CamPos runs. Without this, the offsets would pile up frame
        // after frame.
        transform.position = target.transform.position;

        transform.rotation = target.transform.rotation;

        Set_CamPos();
    }

    /// <summary>
    /// Offsets are in Space.Self, which after the pose copy means the truck's axes. For example,
    /// preset 4 places the pivot 6 units above and 10 units behind the truck.
    /// </summary>
    public virtual void Set_CamPos() 
    {
        switch (cam_pos)
        {
            case 1:
                transform.Translate(0, 3, 0, Space.Self);
                break;
            case 2:
                transform.Translate(-3, 3, 3, Space.Self);
                break;
            case 3:
                transform.Translate(3, 3, 3, Space.Self);
                break;
            case 4:
                transform.Translate(0, 6, -10, Space.Self);
                break;
            case 5:
                transform.Translate(-3, 6, -10, Space.Self);
                break;
            case 6:
                transform.Translate(3, 6, -10, Space.Self);
                break;
            case 7:
                transform.Translate(0f, 2, 5f, Space.Self);
                break;
        }


        if (init) 
        {
            Debug.Log("Init Neue CamPos " + cam_pos);
            // Yaw per preset: the side presets 2 and 3 use ±90, and preset 7 uses -180.
            switch (cam_pos)
            {
                case 1:
                    orbit_script.look_target_x = 0;
                    break;
                case 2:
                    orbit_script.look_target_x = 90;
                    break;
                case 3:
                    orbit_script.look_target_x = -90;
                    break;
                case 4:
                    orbit_script.look_target_x = 0;
                    break;
                case 5:
                    orbit_script.look_target_x = 30;
                    break;
                case 6:
                    orbit_script.look_target_x = -30;
                    break;
                case 7:
                    orbit_script.look_target_x = -180;
                    break;
            }

            orbit_script.look_at_target = true;
            init = false;
        }
    }

    /// <summary>
    /// Raises and shifts the pivot by an offset chosen by akt_truck (unknown values get none), then
    /// drops it onto the first surface within 10 units below.
    /// </summary>
    public virtual void UpdateMitRaycast() 
    {
        RaycastHit hit = default(RaycastHit);

        switch (truck_script.akt_truck)
        {
            case 1:
                transform.Translate(0, 2, 7);            
                break;
            case 2:
                transform.Translate(0, 2, 7);            
                break;            
            case 3:
                transform.Translate(0, 2, 8);            
                break;
            case 4:
                transform.Translate(0, 2, 7);            
                break;
            case 5:
                transform.Translate(0, 2, 7);            
                break;
        }


        Vector3 end = transform.position + new Vector3(0, -10, 0);
        Vector3 start = transform.position;

        Debug.DrawLine(start, end, Color.red);

        if (Physics.Linecast(start, end, out hit))
        {
            // Hits on colliders whose name contains "colli" are skipped, so the pivot stays at its
            // raised position.
            if (((hit.collider).name).IndexOf("colli") < 0)
                transform.position = hit.point;
        }

    }

    public virtual void Main()
    {
    }
}
