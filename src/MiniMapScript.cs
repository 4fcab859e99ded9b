/*
 * Draws a minimap with Unity's immediate-mode GUI into the screen rectangle of a UI panel, placing
 * goods action points, petrol stations, the depot and the truck over a background texture. Start
 * collects sibling game components, loads the icons and calls Init_Map, which loads the map
 * texture, fixes the world-to-bitmap scale and reads station and depot positions from the scene.
 * SetWindow and the toggle methods choose the shown panel and enable the component only while one
 * is chosen, so OnGUI runs only then. OnGUI measures the panel into view_rect and calls Draw_Map,
 * which places every world position through GetKartePos and tints goods icons by whether they
 * match the selected trailers or the current road train.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;


[Serializable]
public class MiniMapScript : MonoBehaviour
{
	/// <summary>
	/// World width of the square terrain, centred on the origin; Init_Map derives org_p1 and faktor
	/// from it.
	/// </summary>
	private int terrain_breite = 7500;
	/// <summary>
	/// Name of the map Init_Map has loaded; once set, later Init_Map calls return early and
	/// Draw_Map draws the truck only while it equals the selected map.
	/// </summary>
	private string current_map;
	private Texture2D hgMap;
	private bool map_an = false;
	public Rect view_rect;
	public GameObject fpc;
	/// <summary>
	/// World units per map-bitmap pixel, set by Init_Map.
	/// </summary>
	public float faktor;
	public Vector2 org_p1;
	public Vector2 bmp_p1;
	/// <summary>
	/// Screen pixels per bitmap pixel, rewritten by each GetKartePos call from the width passed in.
	/// </summary>
	private float kf;
	public GameObject objTipp;
	public UnityScript.Lang.Array objFragezeichen = new UnityScript.Lang.Array();
	
	private Font fntMap;

	private float blink_timer = 0f;
	private bool blinken = false;
	
	
	private Texture2D iconFPC;
	private Texture2D iconTipp;
	private Texture2D iconFragezeichen;
	private Texture2D iconStart;
	private Texture2D iconZiel;
	private Texture2D iconTanke;
	private Texture2D iconGut;
	private Texture2D iconDepot;

	public Vector3[] posTanke;
	public Vector3 posDepot;
	public GameObject start_obj;
	public GameObject ziel_obj;
	public Vector3 start_pos;
	public Vector3 ziel_pos;
	public bool sichtbar = true;
	
	private float screen_karten_breite = 300f;
	
	private GameScript game_script;
	private GUIScript gui_script;
	private TruckScript truck_script;
	private WirtschaftScript wirt_script;
	private LanguageScript lang_script;
	public RectTransform window;
	public RectTransform windowSmall;
	[SerializeField]
	private RectTransform windowLarge;
	[SerializeField]
	private RectTransform windowJobs;
	[SerializeField]
	private GameObject multimenu;

	[NonSerialized]
	private static Color dimIconColor = new Color(0.5f, 0.5f, 0.5f, 0.66f);

	public virtual  void Start()
	{
		game_script = (GameScript) GetComponent(typeof(GameScript));
		gui_script = (GUIScript) GetComponent(typeof(GUIScript));
		truck_script = (TruckScript) GetComponent(typeof(TruckScript));
		wirt_script = (WirtschaftScript) GetComponent(typeof(WirtschaftScript));
		lang_script = (LanguageScript) GetComponent(typeof(LanguageScript));
		fpc = truck_script.objTruck;
		
		iconFPC = (Texture2D) Resources.Load("minimap/_truck");
		iconStart = (Texture2D) Resources.Load("minimap/_start");
		iconZiel = (Texture2D) Resources.Load("minimap/_ziel");
		iconTanke = (Texture2D) Resources.Load("minimap/tankstelle");
		iconGut = (Texture2D) Resources.Load("minimap/icon_gut");
		iconDepot = (Texture2D) Resources.Load("minimap/icon_depot");
		fntMap = (Font) Resources.Load("fonts/Arial");
		
		// Init_Map needs game_script, fetched above, to resolve the selected map name.
		Init_Map();
		
		windowSmall.gameObject.SetActive(false);
		windowLarge.gameObject.SetActive(false);
		// Both panels are switched off first so SetWindow leaves only the small one active and
		// enables this component.
		SetWindow(this.windowSmall);
		
		sichtbar = true;
	}


    public virtual  void Update()
	{
		// Flips blinken every 0.3 seconds of game time.
		if (Time.time > blink_timer)
		{
			if (blinken)
			{
				blinken = false;				
			}
			else
			{
				blinken = true;
			}
			blink_timer = Time.time + 0.3f;
		}
	}

	public virtual  void Toggle()
	{
		// Shows the small panel when none is shown, otherwise hides whichever is shown.
		SetWindow(this.window == null ? this.windowSmall : null);
	}

	public virtual  void ToggleMinMax()
	{
		// Swaps large and small; from no panel or the small one it goes to the large one.
		SetWindow(this.windowLarge == this.window ? this.windowSmall : this.windowLarge);
	}

	public virtual  void Cycle()
	{
		// Steps none, small, large, none; any other current panel is left as it is.
		if (this.window == null)
		{
			SetWindow(this.windowSmall);
		}
		else if (this.windowSmall == this.window)
		{
			SetWindow(this.windowLarge);
		}
		else if (this.windowLarge == this.window)
		{
			SetWindow(null);
		}
	}

	public virtual  void SetWindow(RectTransform rect)
	{
		this.window = rect;
		this.windowSmall.gameObject.SetActive(this.windowSmall == this.window);
		this.windowLarge.gameObject.SetActive(this.windowLarge == this.window);
		// Disabling the component stops Unity calling Update and OnGUI until a panel is chosen
		// again.
		this.enabled = null != this.window;
	}
	
	public virtual  void OnGUI()
	{
		if (!this.sichtbar)
			return;
		
		RectTransform rect = this.window;
		// While the jobs panel is open the map is drawn into it and the normal panel is hidden.
		if (this.windowJobs .gameObject.activeInHierarchy)
		{
			if (null != rect)
				rect.gameObject.SetActive(false);
			rect = this.windowJobs ;
		}
		if (null == rect)
		{
			this.enabled = false;
			return;
		}
		// An open multimenu without the jobs panel hides the map for this frame but keeps the
		// component enabled.
		if (this.multimenu.activeSelf && !this.windowJobs .gameObject.activeInHierarchy)
		{
			rect.gameObject.SetActive(false);
			return;
		}

		rect.gameObject.SetActive(true);

		// GetWorldCorners yields bottom-left, top-left, top-right, bottom-right; the corners are
		// treated as screen pixels and y is flipped because GUI coordinates start at the top.
		// Example: corners (10,20) and (310,320) on a 1080-high screen give x 10, y 760, size 300
		// by 300.
		Vector3[] corners = new Vector3[4];
		rect.GetWorldCorners(corners);
		float width = corners[2].x - corners[0].x;
		float height = corners[2].y - corners[0].y;
		float x = corners[0].x;
		float y = Screen.height - corners[1].y;

		view_rect = new Rect(x, y, width, height);
				
		Draw_Map();
	}
	

	
	
	
	
	/// <summary>
	/// While mission_status is not 9, pulses GUI.color alpha between 0.2 and 1.0 when any good
	/// needed at this action point is eligible, else sets plain white; at status 9 GUI.color stays
	/// as it was. The return value is always false.
	/// </summary>
	public virtual  bool GUI_Color_For_ActionPoint(int mp_nr)
	{
		if (9 != game_script.mission_status)
		{
			int j;
			bool has_goods = false;
			for(j =0; null != wirt_script.db_mp[mp_nr].benoetigt && j < wirt_script.db_mp[mp_nr].benoetigt.Length; j++)
			{
				string goodsName = wirt_script.db_mp[mp_nr].benoetigt[j];
				if (IsEligible(goodsName))
					has_goods = true;
			}
			if (has_goods)
			{
				float alpha = 0.6f + Mathf.Cos(Time.unscaledTime * 12f) * 0.4f;
				GUI.color = new Color(1,1,1, alpha);
			}
			else
				GUI.color = Color.white;
		}
		return false;
	}

	
	private bool IsEligible(string goodsName)
	{
			int i;
			
			// At mission_status 0 the goods come from the selected trailer slots as indices into
			// db_gut; in every other status from the trailer names of the current road train.
			if(game_script.mission_status == 0)
			{
				for (i = 0; i < wirt_script.max_trailer; i ++)
				{
					int goodIndex = wirt_script.sel_trailer[i];
					if (goodsName == wirt_script.db_gut[goodIndex].id)
						return true;
				}
			}
			else
			{
				for (i = 0; i < truck_script.road_train_trailers.Count; i ++)
				{
					string anh = truck_script.road_train_trailers[i];
					c_gut good = wirt_script.GetGoodsInfo(anh);
					if (goodsName == good.id)
						return true;
				}
			}
			
		return false;
	}

	public virtual  void GUI_Color_For_Icon(string goods_name)
	{
		if (IsEligible(goods_name))
			GUI.color = Color.white;
		else 
			GUI.color = dimIconColor;
	}

	public virtual  void  Draw_Map()
	{		
		// Nothing is drawn until Init_Map has loaded a texture.
		if (null == hgMap) return;

		float karten_breite = view_rect.width;
		float glb_breite = view_rect.width / 15;
		GUI.DrawTexture(view_rect, hgMap);
		
		
		
		if (null == fpc)
			fpc = truck_script.objTruck; // Unity 3.2: Für Multimenu muss der Truck woanders spawnen und la nun neu gesetzt werden..
		if (null == fpc) return;



		
		int i=default(int);
		Vector2 pos;
		pos = default(Vector2);
		
		// Icon edge is a twentieth of the map width, e.g. 300 pixels wide gives 15.
		float size = glb_breite*3/4;
		
		
		// ACTIONPOINTS
		GUI.skin.label.font = fntMap;
		GUI.skin.label.fontSize = (int)((size)/utils.sf);
		GUI.skin.label.normal.textColor = Color.black;										
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		

		// Only action points on the selected map are drawn; each gets iconGut centred on it, then
		// up to four needed-goods icons offset by half an icon.
		for(i =0; i < wirt_script.db_mp.Length; i++)
		{
			if (wirt_script.db_mp[i].map == game_script.ALL_MAP[game_script.SEL_MAP])
			{				
				pos = GetKartePos(wirt_script.db_mp[i].pos, karten_breite);		
				GUI_Color_For_ActionPoint(i);
				GUI.DrawTexture(new Rect(pos.x - size/2, pos.y - size/2, size, size), iconGut);
				
				if (null==(wirt_script.db_mp[i].benoetigt))
				{
					continue;
				}
				
				int count = wirt_script.db_mp[i].benoetigt.Length; // menge an gebrauchten;
				
				// One good sits above the point; two sit above and below; three put two below,
				// left and right, and one above; four form a 2x2 grid around it. More than four
				// draw no goods icons, and empty names are skipped.
				if (count == 1)
				{
					if (wirt_script.db_mp[i].benoetigt[0] != string.Empty)
					{
						GUI_Color_For_Icon(wirt_script.db_mp[i].benoetigt[0]);
						GUI.DrawTexture(new Rect(pos.x - size/2,              pos.y - size/2 - size/2,  size, size), wirt_script.db_mp[i].benoetigt_icon[0]);
					}
				}
				else if (count == 2)
				{
					if (wirt_script.db_mp[i].benoetigt[0] != string.Empty)
					{
						GUI_Color_For_Icon(wirt_script.db_mp[i].benoetigt[0]);
						GUI.DrawTexture(new Rect(pos.x - size/2,              pos.y - size/2 - size/2,  size, size), wirt_script.db_mp[i].benoetigt_icon[0]);
					}
					if (wirt_script.db_mp[i].benoetigt[1] != string.Empty)
					{
						GUI_Color_For_Icon(wirt_script.db_mp[i].benoetigt[1]);
						GUI.DrawTexture(new Rect(pos.x - size/2,              pos.y - size/2 + size/2,  size, size), wirt_script.db_mp[i].benoetigt_icon[1]);
					}
				}
				else if (count == 3)
				{
					if (wirt_script.db_mp[i].benoetigt[0] != string.Empty)
					{
						GUI_Color_For_Icon(wirt_script.db_mp[i].benoetigt[0]);
						GUI.DrawTexture(new Rect(pos.x - size/2 - size/2, pos.y - size/2 + size/2,  size, size), wirt_script.db_mp[i].benoetigt_icon[0]);
					}
					if (wirt_script.db_mp[i].benoetigt[1] != string.Empty)
					{
						GUI_Color_For_Icon(wirt_script.db_mp[i].benoetigt[1]);
						GUI.DrawTexture(new Rect(pos.x - size/2 + size/2, pos.y - size/2 + size/2,  size, size), wirt_script.db_mp[i].benoetigt_icon[1]);
					}
					if (wirt_script.db_mp[i].benoetigt[2] != string.Empty)
					{
						GUI_Color_For_Icon(wirt_script.db_mp[i].benoetigt[2]);
						GUI.DrawTexture(new Rect(pos.x - size/2,              pos.y - size/2 - size/2,  size, size), wirt_script.db_mp[i].benoetigt_icon[2]);
					}
				}
				else if (count == 4)
				{
					if (wirt_script.db_mp[i].benoetigt[0] != string.Empty)
					{
						GUI_Color_For_Icon(wirt_script.db_mp[i].benoetigt[0]);
						GUI.DrawTexture(new Rect(pos.x - size/2 - size/2, pos.y - size/2 - size/2,  size, size), wirt_script.db_mp[i].benoetigt_icon[0]);
					}
					if (wirt_script.db_mp[i].benoetigt[1] != string.Empty)
					{
						GUI_Color_For_Icon(wirt_script.db_mp[i].benoetigt[1]);
						GUI.DrawTexture(new Rect(pos.x - size/2 + size/2, pos.y - size/2 - size/2,  size, size), wirt_script.db_mp[i].benoetigt_icon[1]);
					}
					if (wirt_script.db_mp[i].benoetigt[2] != string.Empty)
					{
						GUI_Color_For_Icon(wirt_script.db_mp[i].benoetigt[2]);
						GUI.DrawTexture(new Rect(pos.x - size/2 - size/2, pos.y - size/2 + size/2,  size, size), wirt_script.db_mp[i].benoetigt_icon[2]);
					}
					if (wirt_script.db_mp[i].benoetigt[3] != string.Empty)
					{
						GUI_Color_For_Icon(wirt_script.db_mp[i].benoetigt[3]);
						GUI.DrawTexture(new Rect(pos.x - size/2 + size/2, pos.y - size/2 + size/2,  size, size), wirt_script.db_mp[i].benoetigt_icon[3]);
					}
				}
			}
		}
		GUI.color = Color.white;

		for(i =0; i < posTanke.Length; i++)
		{
			   pos = GetKartePos(posTanke[i], karten_breite);
		       GUI.DrawTexture(new Rect(pos.x - size/2, pos.y - size/2, size, size), iconTanke);
		}
		
		// The depot pulses while mission_status is 1 and no road train is coupled.
		if (game_script.mission_status == 1 && truck_script.road_train_string == string.Empty)
		{
			float alpha = 0.6f + Mathf.Cos(Time.unscaledTime * 12f) * 0.4f;
			GUI.color = new Color(1,1,1, alpha);
		}
		pos = GetKartePos(posDepot, karten_breite);
	       GUI.DrawTexture(new Rect(pos.x - size/2, pos.y - size/2, size, size), iconDepot);

		   GUI.color = Color.white;


		if (current_map == game_script.ALL_MAP[game_script.SEL_MAP])
		{
			pos = GetKartePos(fpc, karten_breite);
			float winkel = fpc.transform.rotation.eulerAngles.y;
			// Rotates the GUI around the truck's map position by its yaw; resetting the matrix to
			// identity afterwards keeps later GUI drawing unrotated.
			GUIUtility.RotateAroundPivot(winkel, new Vector2(pos.x, pos.y));
			GUI.DrawTexture(new Rect(pos.x - size / 2, pos.y - size / 2, size, size), iconFPC);
			GUI.matrix =Matrix4x4.identity;
		}

	}
	
	public virtual  Vector2 GetKartePos(
		GameObject was, 
		float karten_breite)
	{
		Vector2 result = Vector2.zero;
		float map_rect_x = view_rect.x;
		float map_rect_y = view_rect.y;      
		// Maps world x and z to bitmap pixels from the corner org_p1, then scales by the map
		// width. Example with width 300: world (0,0) gives terrain_x -1024 and terrain_y 1024, so
		// the point lands 150 pixels right and down of view_rect's corner, its centre; world z
		// 3750 lands on the top edge. Both axes use the width scale.
		float terrain_x = (org_p1.x - was.transform.position.x)/faktor;
		float terrain_y = (org_p1.y - was.transform.position.z)/faktor;
		kf = karten_breite/2048;
		result.x = map_rect_x + ( bmp_p1.x - terrain_x ) * kf;
		result.y = map_rect_y + ( bmp_p1.y + terrain_y ) * kf;	
		return result;		
	}
	
	public virtual  Vector2 GetKartePos(
		Vector3 was, 
		float karten_breite)
	{
		Vector2 result = Vector2.zero;
		float map_rect_x = view_rect.x;
		float map_rect_y = view_rect.y;      
		float terrain_x = (org_p1.x - was.x)/faktor;
		float terrain_y = (org_p1.y - was.z)/faktor;
		kf = karten_breite/2048;
		result.x = map_rect_x + ( bmp_p1.x - terrain_x ) * kf;
		result.y = map_rect_y + ( bmp_p1.y + terrain_y ) * kf;	
		return result;
	}
	
	public virtual  void  Init_Map(int sel_map)
	{
		string was = game_script.ALL_MAP[sel_map];
		Init_Map(was);				
	}
	
	public virtual  void Init_Map()
	{
		string was = game_script.ALL_MAP[game_script.SEL_MAP];
		Init_Map(was);
	}

	public virtual  void Init_Map(string was)
	{

		// Runs only once; calls for another map after the first are ignored.
		if (null != current_map)
			return;

		current_map = was;

		Debug.Log("Init_Map");
		hgMap = (Texture2D)Resources.Load("minimap/" + was);
		Vector2 v1;
		Vector2 v2;
		

		bmp_p1 = new Vector2(0, 0);
		// World corner at (-3750, 3750) matched to bitmap pixel (0,0) and the opposite corner to
		// (2048,2048), so faktor is 7500/2048, about 3.66.
		org_p1 = new Vector2(-terrain_breite / 2, terrain_breite / 2);
		
		v2 = new Vector2(2048, 2048);
		v1 = new Vector2(terrain_breite / 2, -terrain_breite / 2);
		
		
		float dist1 = Vector2.Distance(org_p1, v1);
		float dist2 = Vector2.Distance(bmp_p1, v2);
		faktor = dist1 / dist2;

		Get_Tankstellen();
		Get_Depot();
	}

	public virtual  void  Get_Tankstellen()
	{
		GameObject objTankstellen;
		int i;
		
		// Every child of this object counts as one petrol station; if it is missing an error is
		// logged and posTanke keeps its previous value.
		objTankstellen = GameObject.Find("LEVEL/TANKSTELLE");
		if (null == objTankstellen)
			Debug.LogError("Couldn't find tankstelle!");
		else
		{
			posTanke = new Vector3[objTankstellen.transform.childCount];
			i = 0;
			
			foreach (Transform tanke in objTankstellen.transform)
			{
				posTanke[i] = tanke.position;
				i++;
			}
		}
	}

	public virtual  void  Get_Depot()
	{
		GameObject objDepot;
		
		objDepot = GameObject.Find("LEVEL/MISSION/depot");
		// Without a depot object posDepot keeps its previous value.
		if (null == objDepot)
			return;
		posDepot = objDepot.transform.position;
	}
	
	public void Main(){
	}
}

/// <summary>
/// Serialisable record holding a GameObject, four Terrain references labelled by side, and a show
/// flag defaulting to false.
/// </summary>
[Serializable]
public class c_terrain
{
	public GameObject obj;
	public Terrain left;
	public Terrain top;
	public Terrain bottom;
	public Terrain right;
	
	public bool zeigen = false;
}
