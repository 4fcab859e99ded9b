/*
 * Debug window that teleports the truck to a named point under "MISSION": the typed name is tried
 * directly, then through WirtschaftScript's Get_MP_from_Name, and the road train is rebuilt at the
 * match. Start disables the component, so the window shows only while something enables it, and
 * Close hides it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
[System.Serializable]
public class JumpScript : MonoBehaviour
{
    private GameScript game_script ;
    private WirtschaftScript wirt_script ;
    private TruckScript truck_script ;
    private string jump_string = String.Empty;

    public JumpScript()
    {
        jump_string = String.Empty;
    }

    public virtual void Start()
    {
        game_script = (GameScript ) GetComponent(typeof(GameScript) );
        wirt_script = (WirtschaftScript ) GetComponent(typeof(WirtschaftScript) );
        truck_script = (TruckScript ) GetComponent(typeof(TruckScript) );
        enabled = false; 
    }

    public virtual void OnGUI()
    {
        GUI  .  Window ( 0, new Rect (5, 5, 300, 200), id => DoMyWindow () ,  "Jump Point"  );
    }

    public virtual void DoMyWindow()
    {
        jump_string = GUI  .  TextField ( new Rect (10, 30, 200, 20), jump_string, 25 ); 
        if ( GUI  .  Button ( new Rect (10, 55, 200, 20),  "JUMP" ))
        {
            GameObject my_obj = GameObject  .  Find ( "MISSION/" + jump_string); 
            string my_ort = "MISSION/" + jump_string; 
            if (my_obj  ==  null )
            {
                string alt_ort = wirt_script  .  Get_MP_from_Name ( jump_string ); 
                Debug  .  Log ( "real_ort: " + alt_ort); 
                // Fallback when the typed text is not itself an object name: the text is
                // translated by Get_MP_from_Name and tried again; if that also finds nothing, the
                // click does nothing.
                my_obj  =  GameObject  .  Find ( "MISSION/" + alt_ort); 
                my_ort  =  "MISSION/" + alt_ort; 
            }
            if (my_obj  ==  null)
            {
                return ;
            }
            StartCoroutine_Auto ( Position_Road_Train ( my_ort ) ); 
        }
        if ( GUI  .  Button ( new Rect (10, 80, 200, 20),  "Close" ))
        {
            enabled = false; 
        }
        GUI  .  skin .  label  .  alignment  =  TextAnchor . MiddleLeft ;
    }

    private IEnumerator Position_Road_Train(string my_ort)
    {
        // The camera is detached first so it is not destroyed along with the old train.
        game_script . FPC_main_camera  .  transform  .  parent  =  null;
        string alt_truck_name = truck_script . objTruck  .  name ;
        GameObject alt_road_train = GameObject . Find ( "ROAD_TRAIN" );
        UnityEngine.Object.Destroy ( alt_road_train );
        // Destroy takes effect only at the end of the frame, so waiting one frame lets the old
        // ROAD_TRAIN vanish before the truck is created again under its stored name at the new
        // point.
        yield return null; 
        StartCoroutine_Auto ( truck_script  .  Init_Truck ( alt_truck_name, my_ort ) ); 
        truck_script  .  Init_Road_Train ( truck_script . road_train_string, true ); 
        StartCoroutine_Auto ( truck_script  .  NotStop ( true ) ); 
    }

    public virtual void Main()
    {
    }
}
