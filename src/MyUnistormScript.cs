/// <summary>
/// Attaches the UniStorm weather system's player camera to the game's main camera and moves the
/// UniStorm player to the truck every frame. In debug builds, a key press also changes the weather.
/// </summary>
[System.Serializable]
public class MyUnistormScript : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject my_cam;
    public UnityEngine.GameObject uni_cam;
    public UnityEngine.GameObject uni_prefab;
    public UniStormWeatherSystem_JS unistorm_script;
    public SetupScript setup_script;
    public UnityEngine.GameObject uni_player;
    public TruckScript truck_script;

    public virtual void Start()
    {
        unistorm_script = ((UniStormWeatherSystem_JS)(UnityEngine.GameObject.Find("UniStormSystemEditor").GetComponent(typeof(UniStormWeatherSystem_JS))));
        setup_script = ((SetupScript)(this.GetComponent(typeof(SetupScript))));
        uni_player = UnityEngine.GameObject.Find("UniStormPrefab_JS/Player");
        truck_script = ((TruckScript)(this.GetComponent(typeof(TruckScript))));
        my_cam = UnityEngine.GameObject.Find("Main Camera");
        uni_cam = UnityEngine.GameObject.Find("UniStormPrefab_JS/Player/Camera");
        uni_prefab = UnityEngine.GameObject.Find("UniStormPrefab_JS");
        // The UniStorm camera is given the main camera's pose first, then parented to it, so it
        // follows every later move with zero local offset.
        uni_cam.transform.position = my_cam.transform.position;
        uni_cam.transform.rotation = my_cam.transform.rotation;
        uni_cam.transform.parent = my_cam.transform;
    }
    public virtual void Update()
    {
        // Fires only when debugging is on, the "[7]" key is pressed this frame, and no menu is
        // visible.
        if (_Static.DEBUG_ON && UnityEngine.Input.GetKeyDown("[7]") && !(Menu.IsAnyVisible()))
        {
            unistorm_script.weatherForecaster = 8;
            // The forecaster value is set before the coroutine starts, so Static_Weather runs
            // after the change.
            StartCoroutine_Auto(setup_script.Static_Weather(true));
        }
    }
    public virtual void LateUpdate()
    {
        // Runs in LateUpdate so the UniStorm player takes the truck's position after this frame's
        // movement. It is skipped when there is no truck.
        if (truck_script != null && truck_script.objTruck != null) uni_player.transform.position = truck_script.objTruck.transform.position;
    }
    public virtual void Main()
    {
    }
}
