/*
 * Twice per second, measures the distance from this object to the truck's coupling point and
 * latches gekuppelt once it is within 1.5 units; after that, Update returns at once.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[System.Serializable]
public class KuppelActionScript : MonoBehaviour
{
    public bool gekuppelt;

    public float entf;
    private TruckScript truck_script ;

    private GameScript game_script ;

    private float timer;

    public KuppelActionScript()
    {
    }

    public virtual void Start()
    {
         truck_script = (TruckScript ) GameObject . Find ( "_MAIN" ) . GetComponent ( typeof( TruckScript ) ); 
         game_script = (GameScript ) GameObject . Find ( "_MAIN" ) .  GetComponent ( typeof( GameScript ) ); 
        gekuppelt = false; 
    }

    public virtual void Update()
    {
        if ( gekuppelt )
        {
            return ;
        }
        if (  Time . time  >  timer )
        {
            if ( truck_script  !=  null && truck_script . objTruck  !=  null && truck_script . truckKupplung  !=  null )
            {
                entf = Vector3 . Distance ( transform . position, truck_script . truckKupplung . transform . position ); 
                // For example, entf 1.2 sets gekuppelt; nothing in this class clears it again.
                if ( entf  <  1.5f )
                {
                    gekuppelt = true; 
                }
            }
            // The timer advances even when the truck or its coupling is missing, so the check
            // repeats every 0.5 s.
            timer  =   Time . time  + 0.5f;
        }
    }

    public virtual void Main()
    {
    }
}
