/// <summary>
/// Renders a slowly orbiting 3D preview of a truck into an offscreen texture. Awake gives the
/// camera a square aspect and, when a "_MAIN" object exists, a new 512x512 render texture. Start
/// caches the TruckScript and GUIScript from "_MAIN", finds the preview lights and folder, then
/// disables the component. Enabling or disabling it later switches the lights and camera on or off.
/// Show_Truck swaps in the matching prefab on the PREVIEW layer, then applies its stored paint and
/// mods, which are looked up from the model's name.
/// </summary>
[System.Serializable]
public class PreviewScript : UnityEngine.MonoBehaviour
{
    public UnityEngine.Camera preview_cam;
    private UnityEngine.GameObject objTruck;
    private UnityEngine.GameObject dir_trucks;
    public UnityEngine.RenderTexture targetTex;
    public PreviewPair[] truckPreviewPairs;
    private TruckScript truck_script;
    private GUIScript gui_script;
    private UnityEngine.GameObject light1;
    private UnityEngine.GameObject light2;

    public PreviewScript()
    {
    }

    public virtual void Awake()
    {
        // An aspect of 1 matches the square 512x512 texture, so the image is not stretched.
        preview_cam.aspect = 1.0F;
        if (null != UnityEngine.GameObject.Find("_MAIN"))
        {
            targetTex = new UnityEngine.RenderTexture(512, 512, 24, UnityEngine.RenderTextureFormat.ARGB32);
            targetTex.useMipMap = false;
            preview_cam.targetTexture = targetTex;
        }
    }

    public virtual void Start()
    {
        if ((UnityEngine.GameObject.Find("_MAIN") != null))
        {
            truck_script = ((TruckScript)(UnityEngine.GameObject.Find("_MAIN").GetComponent(typeof(TruckScript))));
            gui_script = ((GUIScript)(UnityEngine.GameObject.Find("_MAIN").GetComponent(typeof(GUIScript))));
        }

        dir_trucks = UnityEngine.GameObject.Find("PREVIEW/TRUCKS");
        light1 = UnityEngine.GameObject.Find("PREVIEW/light_1");
        light2 = UnityEngine.GameObject.Find("PREVIEW/light_2");
        // Disabling here runs OnDisable, which switches the lights and camera off until something
        // enables this component.
        this.enabled = false;
    }

    public virtual void Update()
    {
        // Unscaled time keeps the orbit at 40 degrees per second even when Time.timeScale is zero.
        // It circles the world origin, not the truck.
        preview_cam.transform.RotateAround(UnityEngine.Vector3.zero, UnityEngine.Vector3.up, (40 * UnityEngine.Time.unscaledDeltaTime));
    }

    public virtual void OnEnable()
    {
        SetPreviewEnabled(true);
    }

    public virtual void OnDisable()
    {
        SetPreviewEnabled(false);
    }

    private void SetPreviewEnabled(bool previewEnabled)
    {
        // On the first enable, OnEnable runs before Start has found the lights, so nothing is
        // toggled then.
        if ((null != light1))
        {
            light1.SetActive(previewEnabled);
            light2.SetActive(previewEnabled);
            preview_cam.enabled = previewEnabled;
        }
    }

    public virtual void Show_Truck(string wer)
    {
        string preview_name = ("p_" + wer);
        // The name encodes which truck is shown, so a matching name means no rebuild or repaint is
        // needed.
        if (((objTruck != null) && (objTruck.name == preview_name)))
        {
            return;
        }

        UnityEngine.Object.Destroy(objTruck);
        objTruck = null;
        for (var i = 0; i < truckPreviewPairs.Length; i++)
        {
            // This is a substring match, so several pairs can match; the last one in array order
            // ends up shown.
            if (truckPreviewPairs[i].name.Contains(wer))
            {
                // A model of an earlier match is replaced, so it goes too.
                UnityEngine.Object.Destroy(objTruck);
                objTruck = UnityEngine.Object.Instantiate(truckPreviewPairs[i].prefab);
                objTruck.transform.position = dir_trucks.transform.position;
                objTruck.transform.parent = dir_trucks.transform;
                // The "p_" prefix set here is compared on the next call and stripped later by
                // Substring(2).
                objTruck.name = preview_name;
                SetLayerRecursively(objTruck, UnityEngine.LayerMask.NameToLayer("PREVIEW"));
            }
        }

        // Paint and mods are applied only after the new model exists and is named. If no pair
        // matched, there is no model to paint.
        if (objTruck == null)
        {
            return;
        }

        Setze_LackFarbe();
        Check_Truck_MOD();
    }

    public virtual void SetLayerRecursively(UnityEngine.GameObject obj, int newLayer)
    {
        obj.layer = newLayer;
        foreach (UnityEngine.Transform child in obj.transform)
        {
            // Every descendant must be on the layer, or parts of the model would fall outside what
            // the preview camera renders.
            SetLayerRecursively(child.gameObject, newLayer);
        }
    }

    public virtual void Set_Camera_Rect(UnityEngine.Rect r)
    {
    }

    public virtual void Setze_LackFarbe(UnityEngine.Color col)
    {
        truck_script.Setze_Farbe(objTruck.transform, col);
    }

    public virtual void Setze_LackFarbe()
    {
        if ((truck_script == null))
        {
            return;
        }

        TruckScript main_truck = ((TruckScript)(UnityEngine.GameObject.Find("_MAIN").GetComponent(typeof(TruckScript))));
        // Substring(2) drops "p_", so "p_abc" gives back "abc" for the truck number lookup.
        int nr = utils.GetTruckNr(objTruck.name.Substring(2));
        UnityEngine.Color farbe = main_truck.truck_data[nr].lack_col;
        UnityEngine.Debug.Log((((("Setze_LackFarbe() " + nr) + " col: ") + farbe)));
        main_truck.Setze_Farbe(objTruck.transform, farbe);
    }

    public virtual void Check_Truck_MOD()
    {
        if ((truck_script == null))
        {
            return;
        }

        int nr = utils.GetTruckNr(objTruck.name.Substring(2));
        // The path names this instance under PREVIEW/TRUCKS, so the mods are applied to the
        // preview model.
        TruckScript.Check_Truck_MOD(this.gameObject, truck_script.truck_data[nr], ("PREVIEW/TRUCKS/" + objTruck.name));
    }
}
