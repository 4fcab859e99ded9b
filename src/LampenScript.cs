/*
 * Street lamp that checks about once a second whether the scene is dark, switches its light to
 * match and fades the halo with camera distance. A hit above 0.5 makes it a loose physics body,
 * and ResetObject restores its saved pose and trigger state.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
[System.Serializable]
public class LampenScript : MonoBehaviour
{
    private Vector3 save_pos = new Vector3 ();
    private Quaternion save_rot = new Quaternion ();
    private AudioSource audioSource ;
    public Light objLight;
    private float check_timer;
    private float check_rand;
    public UniStormWeatherSystem_JS unistorm_script ;
    public GameObject unistorm_sun ;
    private GameScript game_script ;
    public float haloFadeDistance = 200f;
    private LensFlare halo ;

    public LampenScript()
    {
    }

    public virtual void Awake()
    {
        audioSource = (AudioSource ) gameObject . AddComponent ( typeof ( AudioSource )); 
        audioSource . rolloffMode  = AudioRolloffMode . Linear ;
    }

    public virtual void Start()
    {
        save_pos  =  gameObject . transform . position; 
        save_rot  =  gameObject . transform . rotation; 
        halo  =  ((LensFlare ) objLight . GetComponent ( typeof( LensFlare ) ) );
        // A random offset of up to 0.05 s staggers the once-per-second checks of separate
        // instances across frames.
        check_rand  =  UnityEngine.Random .  Range ( 0, 0.05f );
    }

    public virtual void Update()
    {
        if ( Time . time  >  check_timer && objLight  !=  null )
        {
            check_timer  =  Time . time  + 1 + check_rand;
            // A pass that finds any reference missing only searches for them and skips the light
            // update until the next check.
            if ( unistorm_script == null || unistorm_sun == null || game_script == null )
            {
                GameObject my_obj = GameObject . Find ( "UniStormSystemEditor" ); 
                if ( my_obj  != null )
                {
                    unistorm_script = ( UniStormWeatherSystem_JS )my_obj.GetComponent(typeof(UniStormWeatherSystem_JS));
                }
                unistorm_sun = GameObject.Find("Sun_Moon");
                my_obj = GameObject.Find("_MAIN");
                if (my_obj != null)
                {
                    game_script = (GameScript)my_obj.GetComponent(typeof(GameScript));
                }
            }
            else
            {
                bool dunkel = false; 
                if ( (!(RenderSettings.ambientLight.r > 0.2f))  )
                {
                    dunkel = true;
                }
                // When the sun object exists, its light overrides the ambient test: it is dark if
                // the sun's red is at most 0.3 or the light is disabled.
                if ( unistorm_sun != null )
                {
                    dunkel = ((Light ) unistorm_sun.GetComponent ( typeof( Light ) ) ).color.r <= 0.3f || !(((Light ) unistorm_sun.GetComponent ( typeof( Light ) ) ).enabled);
                }
                if ( objLight . gameObject . activeSelf != dunkel )
                {
                    objLight . gameObject . SetActive ( dunkel ); 
                }
                if ( halo != null )
                {
                    Vector3 zur_cam = Camera.main.transform.position - transform.position; 
                    // For example, a camera 50 units away with haloFadeDistance 200 gives 1 -
                    // 50/200 = 0.75; at 200 units or more the value is zero or below.
                    float helligkeit = 1 - zur_cam.magnitude / haloFadeDistance; 
                    // Written as a negated >= so that NaN, such as a zero fade distance at zero
                    // range, is also clamped to 0.
                    if ( !(helligkeit >= 0)  )
                    {
                        helligkeit = 0;
                    }
                    halo . brightness  = helligkeit;
                }
            }
        }
    }

    public virtual void OnTriggerEnter(Collider colli)
    {
         Vector3 kontakt = colli.ClosestPointOnBounds ( this.collider.bounds.center ); 
        if ( colli.name  ==  "First Person Controller" )
        {
            return ;
        }
        // Only contacts whose closest point lies above y 0.5 count as a crash; the First Person
        // Controller is always ignored above.
        if ( (!(kontakt.y <= 0.5f))  )
        {
            this.collider.isTrigger = false; 
            if ( this.rigidbody  !=  null )
            {
                this.rigidbody.isKinematic = false; 
            }
            _Sound .  PlaySound ( "crash_metall", this.gameObject ); 
        }
    }

    /// <summary>
    /// Undoes OnTriggerEnter: restores the pose saved in Start and makes the body kinematic and the
    /// collider a trigger again.
    /// </summary>
    public virtual void ResetObject()
    {
        gameObject  .  transform  .  position  =  save_pos;
        gameObject  .  transform  .  rotation  =  save_rot;
        if ( rigidbody  !=  null )
        {
            rigidbody  .  isKinematic  =  true;
        }
        if ( collider  !=  null )
        {
            collider  .  isTrigger  =  true;
        }
    }

    public virtual void Klang(string was)
    {
         // The clip is loaded from Resources under "sound/" on each call and replaces whatever
         // this lamp's AudioSource was playing.
         AudioClip clip = ((AudioClip ) Resources . Load ( "sound/" + was)); 
        audioSource . clip  =  clip;
        audioSource  .  Play (); 
    }

    /// <summary>
    /// Recursively walks the hierarchy below obj; a child with its own collider becomes a trigger,
    /// and its descendants are not visited.
    /// </summary>
    public virtual void Make_Physic(Transform obj)
    {
        
        foreach (Transform t in obj)
        {
            if ( t.gameObject.collider  !=  null)
            {
                t.gameObject.collider.isTrigger = true; 
                continue ;
            }
            Make_Physic ( t ); 
        }
    }

    public virtual void Main()
    {
    }
}
