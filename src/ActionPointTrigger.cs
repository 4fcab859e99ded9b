/*
 * While a collider stays in the trigger, at most once per second, activates the first eligible,
 * non-null action point in array order and stops.
 */
using UnityEngine;
using System;

[Serializable()]
public class ActionPointTrigger : MonoBehaviour {
	public ActionPointScript[] ActionPoints;
	private float check_time;
	
	
	public void OnTriggerStay(){
		
		if( Time.time > check_time ){
			
			check_time = Time.time + 1;
			
			for( int i=0; i<ActionPoints.Length; i++)
			{
				if( ActionPoints[i] != null ) 
				{
					if( ActionPoints[i].CheckEligible() ) 
					{
						ActionPoints[i].Activate();
						break;
					}
				}
			}
		}
	}
}
