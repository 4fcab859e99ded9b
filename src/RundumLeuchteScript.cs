/*
 * Drives a spinning, blinking light from the flag trailer_mit_ladung on the TruckScript found on
 * the "_MAIN" object. Awake gives the object a random starting yaw, sets its Light's range and
 * intensity, and picks the material whose name contains "orange". FixedUpdate turns the object,
 * and Update toggles that material's shader and the Light, each at most once per 0.1 s and only
 * while the flag is true.
 */
using System;
using UnityEngine;
using Object=UnityEngine.Object;

[Serializable]
public class RundumLeuchteScript : MonoBehaviour
{
    private float blink_timer;
    private float dreh_timer;
    private bool blinken_an;
    private Shader shader_glow_on;
    private Shader shader_glow_off;
    private int blink_mat_index;
    private TruckScript truckScript;
    
    public RundumLeuchteScript()
    {
        // -1 means no "orange" material was found, so Update skips the shader swap.
        blink_mat_index = -1;
    }
    
    public virtual void Awake()
    {
        gameObject.transform.Rotate(0,UnityEngine.Random.Range(0,360),0);
        ((Light)(gameObject.GetComponent(typeof(Light)))).range = 100;
        ((Light)(gameObject.GetComponent(typeof(Light)))).intensity =  0.3F;
        truckScript = ((TruckScript)(GameObject.Find("_MAIN").GetComponent(typeof(TruckScript))));
        shader_glow_on = Shader.Find("Self-Illumin/Diffuse");
        shader_glow_off = Shader.Find("Transparent/Diffuse");
        {
            var materialCount = (renderer.materials.Length);
            for(int i = 0; i < materialCount; ++i)
            {
                // The loop does not stop at a match, so with several matches the last index wins.
                if(renderer.materials[i].name.IndexOf("orange") >= 0)
                {
                    blink_mat_index = i;
                }
            }
        }
    }
    
    public virtual void Start()
    {
    }
    
    public virtual void FixedUpdate()
    {
        // Gated on Time.time, so the light turns once per 0.1 s however often FixedUpdate runs.
        if(!(Time.time <= dreh_timer))
        {
            if(truckScript.trailer_mit_ladung)
            {
                // Each step turns 300 degrees; with the flag false the light keeps its last angle.
                transform.Rotate(0,300,0);
                dreh_timer = Time.time + 0.1F;
            }
        }
    }
    
    public virtual void Update()
    {
        if(!(Time.time <= blink_timer))
        {
            if(blinken_an)
            {
                blinken_an = false;
            }
            else
            {
                blinken_an = true;
            }
            if(!(truckScript.trailer_mit_ladung))
            {
                // Forcing false after the toggle keeps the material dark without load, and the
                // first tick after the flag turns true sets it on.
                blinken_an = false;
            }
            if(blink_mat_index >= 0)
            {
                if(blinken_an)
                {
                    renderer.materials[blink_mat_index].shader = shader_glow_on;
                }
                else
                {
                    renderer.materials[blink_mat_index].shader = shader_glow_off;
                }
            }
            if(truckScript.trailer_mit_ladung)
            {
                ((Light)(gameObject.GetComponent(typeof(Light)))).enabled = true;
            }
            else
            {
                ((Light)(gameObject.GetComponent(typeof(Light)))).enabled = false;
            }
            // Ticks at 0.0, 0.1 and 0.2 s give on, off, on, so one on-off cycle takes about 0.2 s.
            blink_timer = Time.time + 0.1F;
        }
    }
    
    public virtual void Main()
    {
    }
}
