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
            // One frame's deltaTime per 0.1 s step: at 60 fps about 0.33 degrees, roughly 3.3 per
            // second.
            transform.Rotate(0,0,( Time.deltaTime * 20));
            timer = Time.time + 0.1F;
        }
    }
    
    public virtual void Create_Blinklicht()
    {
        Object objBlinkerTemp = Resources.Load("lampen/signal");
        objBlinker = ((GameObject)(Object.Instantiate(objBlinkerTemp,transform.position,Quaternion.identity)));
        // Identity rotation makes this a straight 6-unit rise.
        objBlinker.transform.Translate(0,6,0);
    }
    
    public virtual void Main()
    {
    }
}
