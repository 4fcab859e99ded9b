/*
 * Turns the object about its local z axis from a random start angle, and at Start places a
 * "lampen/signal" instance 6 units above its position.
 */
using System;
using UnityEngine;
using Object=UnityEngine.Object;

[Serializable]
public class WindradScript : MonoBehaviour
{
    private float timer;
    private GameObject objBlinker;
    private float start_rot;
    
    public virtual void Start()
    {
        transform.Rotate(0,0,UnityEngine.Random.Range(0,360));
        Create_Blinklicht();
    }
    
    public virtual void Update()
    {
        if(!(Time.time <= timer))
        {
            // One 0.1 s step per 0.1 s: 2 degrees, about 20 per second at any frame rate.
            transform.Rotate(0,0,( 0.1F * 20));
            timer = Time.time + 0.1F;
        }
    }
    
    public virtual void Create_Blinklicht()
    {
        Object objBlinkerTemp = Resources.Load("lampen/signal");
        objBlinker = ((GameObject)(Object.Instantiate(objBlinkerTemp,transform.position,Quaternion.identity)));
        // Translate runs in the new object's own space, but with identity rotation that is
        // straight up in world space.
        objBlinker.transform.Translate(0,6,0);
    }
    
    public virtual void Main()
    {
    }
}
