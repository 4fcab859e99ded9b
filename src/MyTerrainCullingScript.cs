/// <summary>
/// Switches Unity Terrain rendering so that only the tile nearest the main camera and its up to
/// eight grid neighbours stay enabled. Nothing runs until Init_Terrains fills t_terrain from the
/// children of "MAP/Terrains" and sets init_fertig. After that, LateUpdate re-runs the selection at
/// most once per second, and Refresh forces it at once. Tile indices are read as a 10×10 grid, with
/// x = n % 10 and y = n / 10, so the array order of the children decides which tiles count as
/// neighbours.
/// </summary>
[System.Serializable]
public class MyTerrainCullingScript : UnityEngine.MonoBehaviour
{
    public c_terrain[] t_terrain;

    /// <summary>
    /// Game time at which the next selection pass is due. Setting it to 0 makes the next LateUpdate
    /// run one.
    /// </summary>
    private float t_timer;

    private bool init_fertig;

    private UnityEngine.GameObject main_cam;

    public virtual void Awake()
    {
        init_fertig = false;
        // The camera is looked up once here. Get_Cam_Terrain reads its position on every pass.
        main_cam = UnityEngine.GameObject.Find("Main Camera");
    }
    public virtual void Start()
    {
    }
    public virtual void LateUpdate()
    {
        if (init_fertig == false) return;
        if (UnityEngine.Time.time > t_timer)
        {
            Set_Terrrain_Active();
            t_timer = UnityEngine.Time.time + 1f;
        }
    }
    public virtual void Set_Terrrain_Active()
    {
        // An empty array or a null first tile skips the pass, so the enabled states stay as they
        // were.
        if (t_terrain.Length == 0 || t_terrain[0].obj == null) return;
        int n = Get_Cam_Terrain();
        // With no tile in range, every Terrain keeps its current enabled state.
        if (n == -1) return;
        int i;
        int x = n % 10;
        int y = n / 10;
        for (
        i = 0;
        i < t_terrain.Length; i++
        )
        {
            // Flags are cleared first so that only the 3×3 block marked below survives the pass.
            t_terrain[i].zeigen = false;
        }
        // Example: n = 23 gives x = 3, y = 2, which marks indices 12–14, 22–24 and 32–34. At n = 0
        // the bounds checks leave only 0, 1, 10 and 11.
        Set_TerrainActive(x, y - 1);
        Set_TerrainActive(x - 1, y - 1);
        Set_TerrainActive(x + 1, y - 1);
        Set_TerrainActive(x, y);
        Set_TerrainActive(x - 1, y);
        Set_TerrainActive(x + 1, y);
        Set_TerrainActive(x, y + 1);
        Set_TerrainActive(x - 1, y + 1);
        Set_TerrainActive(x + 1, y + 1);
        for (
        i = 0;
        i < t_terrain.Length; i++
        )
        {
            // Every tile's Terrain component is switched on or off. The GameObject stays active
            // either way.
            if (t_terrain[i].zeigen) ((UnityEngine.Terrain)(t_terrain[i].obj.GetComponent(typeof(UnityEngine.Terrain)))).enabled = true; else ((UnityEngine.Terrain)(t_terrain[i].obj.GetComponent(typeof(UnityEngine.Terrain)))).enabled = false;
        }
    }
    public virtual void Set_TerrainActive(int x, int y)
    {
        // Neighbours off the 10×10 grid are dropped, so corner and edge tiles mark fewer than
        // nine.
        if (x < 0) return;
        if (x > 9) return;
        if (y < 0) return;
        if (y > 9) return;
        int n = y * 10 + x;
        t_terrain[n].zeigen = true;
    }
    public virtual int Get_Cam_Terrain()
    {
        int nret = -1;
        // Tiles whose distance is not below 10000 are never picked. If none qualifies, -1 is
        // returned.
        int dist = 10000;
        for (
        int i = 0;
        i < t_terrain.Length; i++
        )
        {
            if ((t_terrain[i]) == null)
            {
                continue;
            }
            if (t_terrain[i].obj == null)
            {
                continue;
            }
            // The comparison uses only the horizontal XZ plane. A fixed 1500 is added to each
            // tile's x and z before measuring.
            float xt = t_terrain[i].obj.transform.position.x + 1500;
            float zt = t_terrain[i].obj.transform.position.z + 1500;
            float xc = main_cam.transform.position.x;
            float zc = main_cam.transform.position.z;
            float td = UnityEngine.Vector2.Distance(new UnityEngine.Vector2(xt, zt), new UnityEngine.Vector2(xc, zc));
            if (td < dist)
            {
                nret = i;
                // Truncated to int, so a later tile less than one unit nearer than the current best
                // may not replace it.
                dist = (int)td;
            }
        }
        return nret;
    }
    public virtual void Init_Terrains()
    {
        UnityEngine.Debug.Log("MyTerrainCullingScript.Init_Terrains() ...");
        UnityEngine.GameObject objt = null;
        objt = UnityEngine.GameObject.Find ("MAP/Terrains");
        // Without this object init_fertig stays false, and LateUpdate never culls.
        if (objt == null) return;
        t_terrain = new c_terrain[objt.transform.childCount];
        int cnt = 0;
        TerrainNeighbors tn;
        foreach (UnityEngine.Transform t in objt.transform)
        {
            t_terrain[cnt] = new c_terrain();
            t_terrain[cnt].obj = t.gameObject;
            // Each child is expected to carry a TerrainNeighbors component, whose links are copied
            // into the entry.
            tn = ((TerrainNeighbors)(t.gameObject.GetComponent(typeof(TerrainNeighbors))));
            t_terrain[cnt].left = tn.left;
            t_terrain[cnt].right = tn.right;
            t_terrain[cnt].top = tn.top;
            t_terrain[cnt].bottom = tn.bottom;
            cnt++;
        }
        init_fertig = true;
        t_timer = 0;
    }
    public virtual bool Refresh()
    {
        // The pass runs immediately. The reset timer also makes the next LateUpdate run another
        // pass.
        t_timer = 0;
        Set_Terrrain_Active();
        return true;
    }
    public virtual void Main()
    {
    }
}
