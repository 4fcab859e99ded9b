/*
 * Loads the game's settings from PlayerPrefs, applies them to the camera, sun light, terrain,
 * weather system and input bindings, and draws a tabbed options screen with Unity's immediate-mode
 * GUI. Awake reads every value through Get_Options and applies shadows and volume, and Start loads
 * the GUI textures and applies view distance, bloom and key bindings. While setup_modus is
 * nonzero, OnGUI draws the matching page and Update checks left clicks against the same
 * rectangles, all offset from rectHG and divided by utils.sf. Changes take effect at once through
 * the Setze_ methods, and Save_Options writes them back on GAME_END, on disable in the Windows
 * editor, and when the mirror toggle or the controller page's OK is clicked.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SetupScript : MonoBehaviour
{
	/// <summary>
	/// Background texture of the page that is open, swapped by each Init_Setup_ method; Draw
	/// methods skip drawing it while it is null.
	/// </summary>
	private Texture2D bmpHG;

	/// <summary>
	/// Screen rectangle of the page background; every button, label and slider position is an
	/// offset from its x and y, so moving it moves the whole page.
	/// </summary>
	private Rect rectHG;

	public GUISkin my_skin;

	/// <summary>
	/// Which page is open: 0 none, 1 graphics, 3 weather, 4 controller, 5 keys. Update and OnGUI
	/// both branch on it, so a new page needs a case in both switches.
	/// </summary>
	public int setup_modus;

	private int show_radio;

	private int show_shadow;

	/// <summary>
	/// View distance handed to the camera's far clip plane; both Get_Options and the slider keep it
	/// within 500 to 2000.
	/// </summary>
	public int show_farclip;

	/// <summary>
	/// Rear mirror toggle as an int: 1 means on, and the click handler turns any other value into
	/// 1.
	/// </summary>
	public int show_rueckspiegel;

	private int show_dof;

	private bool winOptions;

	private int show_bloom;

	private int show_trees_billboard;

	/// <summary>
	/// Tree draw distance for every terrain under MAP/TERRAIN; the slider keeps it within 500 to
	/// 2000, and an eighth of it becomes the billboard distance.
	/// </summary>
	public int show_trees_distance;

	/// <summary>
	/// Fog strength, held within 3 to 9 by both loading and slider, and divided by 10000 before it
	/// reaches the weather system.
	/// </summary>
	public int show_fog;

	/// <summary>
	/// Day length handed to the weather system as dayLength; the slider range is 5 to 60, and the
	/// slider label calls it minutes.
	/// </summary>
	public int day_period;

	/// <summary>
	/// Time-of-day mode chosen on the weather page: 0 dynamic, and 1, 2 and 3 fix the start time at
	/// 0.3, 0.5 and 0.9.
	/// </summary>
	public int day_synchron;

	/// <summary>
	/// Weather mode chosen on the weather page: 0 dynamic, then the buttons labelled sun, cloudy
	/// and snow for 1, 2 and 3.
	/// </summary>
	public int day_weather;

	public float config_esp;

	/// <summary>
	/// Steering setting from the controller page slider, which runs from 20 at its left end down to
	/// 0.1 at its right end.
	/// </summary>
	public float config_steer;

	public float config_motor;

	public float config_dead;

	public float config_brake;

	/// <summary>
	/// When true, Live_Change sets reverseRequiresStop on each truck it finds; it is stored in
	/// PlayerPrefs as 1 or 0.
	/// </summary>
	public bool stop_reverse;

	/// <summary>
	/// Slider value running from 5 at the left end to 1 at the right end; the constructor sets 1,
	/// and Get_Options replaces it with the stored value or 1.5.
	/// </summary>
	public float config_steer_reduce;

	/// <summary>
	/// Static, so every instance shares one value; Get_Options reads it from an int key and
	/// Save_Options writes it back as 0 or 1.
	/// </summary>
	[NonSerialized]
	public static bool use_steering_tilt;

	public float vol_motor;

	public float vol_ambient;

	public float vol_weather;

	public BloomAndLensFlares bloom_script;

	/// <summary>
	/// Check-mark texture drawn over a toggle's box when the toggle is on.
	/// </summary>
	private Texture2D bmpHaken;

	/// <summary>
	/// Frame texture drawn around the option button that is currently selected.
	/// </summary>
	private Texture2D bmpRahmen;

	private GUIScript gui_script;

	private LanguageScript lang_script;

	private GameScript game_script;

	private TruckScript truck_script;

	/// <summary>
	/// Weather system that receives the day length, start time, forecast, fog and static-weather
	/// values; Awake looks it up, and the weather methods expect it to be found.
	/// </summary>
	public UniStormWeatherSystem_JS unistorm_script;

	public SetupScript()
	{
		// Field defaults that hold only until Awake; Get_Options then overwrites both from
		// PlayerPrefs.
		config_brake = 0.5f;
		config_steer_reduce = 1f;
	}

	public virtual void Awake()
	{
		// Lookups by name, so Main Camera and UniStormSystemEditor must exist when Awake runs; the
		// other scripts are taken from this same GameObject.
		GameObject mainCamera = GameObject.Find("Main Camera");
		bloom_script = (BloomAndLensFlares)mainCamera.GetComponent(typeof(BloomAndLensFlares));
		unistorm_script = (UniStormWeatherSystem_JS)GameObject.Find("UniStormSystemEditor").GetComponent(typeof(UniStormWeatherSystem_JS));
		gui_script = (GUIScript)GetComponent(typeof(GUIScript));
		lang_script = (LanguageScript)GetComponent(typeof(LanguageScript));
		game_script = (GameScript)GetComponent(typeof(GameScript));
		truck_script = (TruckScript)GetComponent(typeof(TruckScript));
		// Get_Options runs only after unistorm_script is set, because it ends in Setze_Wetter,
		// which writes into the weather system.
		Get_Options();
		// Applies the shadow mode Get_Options has just loaded.
		Setze_Schatten();
		// Runs once Get_Options has filled the volume fields.
		truck_script.Update_Truck_Volume();
		// Start calls cInput.Init again in Make_CInput just before it defines the bindings.
		cInput.Init();
	}

	public virtual void Start()
	{
		// No page is open at start; OnGUI draws nothing and Update ignores clicks until an
		// Init_Setup_ method sets a mode.
		setup_modus = 0;
		bmpHaken = (Texture2D)Resources.Load("gui/haken");
		bmpRahmen = (Texture2D)Resources.Load("gui/blanko_button_glow");
		my_skin = (GUISkin)Resources.Load("gui/GUISkin");
		Setze_Weitsicht();
		Setze_Shader();
		// Defines every key and axis binding; the keys page lists rows by cInput index.
		Make_CInput();
	}

	public virtual void Update()
	{
		// Clicks count only on the press frame of the left button, with the GUI shown and a page
		// open, so nothing fires while the options screen is closed.
		if (Input.GetKeyDown("mouse 0") && gui_script.gui_an && setup_modus != 0)
		{
			// The tab bar runs first and may switch setup_modus and rectHG; the switch below then
			// reads the new mode, so the same click is checked against the newly opened page's
			// buttons.
			Menue_Leiste_Setup();
			switch (setup_modus)
			{
			case 1:
				Event_Setup_Grafik();
				break;
			case 3:
				Event_Setup_Wetter();
				break;
			case 4:
				Event_Setup_Controller();
				break;
			case 5:
				Event_Setup_Tasten();
				break;
			}
		}
	}

	public virtual void OnGUI()
	{
		// Sets the label font before the switch as well, so the font is in place even when no page
		// is open.
		GUI.skin.label.font = gui_script.fntGUI;
		switch (setup_modus)
		{
		case 1:
			Draw_Setup_Grafik();
			break;
		case 3:
			Draw_Setup_Wetter();
			break;
		case 4:
			Draw_Setup_Controller();
			break;
		case 5:
			Draw_Setup_Tasten();
			break;
		}
	}

	public virtual void GAME_END()
	{
		// Saves settings when the game ends.
		Save_Options();
	}

	/// <summary>
	/// Outside the editor, disabling saves nothing; GAME_END saves the settings.
	/// </summary>
	public virtual void OnDisable()
	{
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			Save_Options();
		}
	}

	public virtual void Init_Setup_Grafik()
	{
		// Each Init_Setup_ method follows the same three steps: load the page background, take its
		// rectangle from utils.GetRect, then set the mode that selects the page's Draw and Event
		// methods.
		bmpHG = (Texture2D)Resources.Load("gui/setup_grafik");
		rectHG = utils.GetRect(bmpHG);
		setup_modus = 1;
	}

	public virtual void Event_Setup_Grafik()
	{
		// The three shadow buttons share the rectangles used in Draw_Setup_Grafik; if one changes,
		// the other has to change with it or clicks stop matching the drawn buttons. The value is
		// applied at once, but it is saved only on GAME_END or an editor disable.
		if (utils.MausRect(new Rect(rectHG.x + 425f / utils.sf, rectHG.y + 308f / utils.sf, 236f / utils.sf, 68f / utils.sf)))
		{
			show_shadow = 0;
			Setze_Schatten();
		}
		if (utils.MausRect(new Rect(rectHG.x + 682f / utils.sf, rectHG.y + 308f / utils.sf, 236f / utils.sf, 68f / utils.sf)))
		{
			show_shadow = 1;
			Setze_Schatten();
		}
		if (utils.MausRect(new Rect(rectHG.x + 940f / utils.sf, rectHG.y + 308f / utils.sf, 236f / utils.sf, 68f / utils.sf)))
		{
			show_shadow = 2;
			Setze_Schatten();
		}
		// Mirror toggle: it flips between 0 and 1, saves every setting straight away, then passes
		// the new state to the truck.
		if (utils.MausRect(new Rect(rectHG.x + 763f / utils.sf, rectHG.y + 595f / utils.sf, 44f / utils.sf, 48f / utils.sf)))
		{
			if (show_rueckspiegel == 1)
			{
				show_rueckspiegel = 0;
			}
			else
			{
				show_rueckspiegel = 1;
			}
			Save_Options();
			truck_script.Setze_Rueckspiegel(show_rueckspiegel);
		}
		// OK closes the page and the GUI without saving; the shadow choice made here is saved
		// later by GAME_END.
		if (utils.MausRect(new Rect(rectHG.x + 682f / utils.sf, rectHG.y + 898f / utils.sf, 236f / utils.sf, 68f / utils.sf)))
		{
			setup_modus = 0;
			gui_script.CloseAll();
		}
	}

	public virtual void Draw_Setup_Grafik()
	{
		// Each Draw method sets the skin and then changes its shared label style (font, size,
		// alignment, color) as it goes, so the order of these assignments decides how each label
		// looks.
		GUI.skin = my_skin;
		if (bmpHG != null)
		{
			GUI.DrawTexture(rectHG, bmpHG);
		}
		GUI.skin.label.font = gui_script.fntGUI;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		// Font sizes are divided by utils.sf like the positions and cast to int: with utils.sf of
		// 1.5, the size 30 becomes 20.
		GUI.skin.label.fontSize = (int)(30f / utils.sf);
		GUI.skin.label.normal.textColor = Color.white;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(new Rect(rectHG.x + 66f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf), lang_script._LANG("lang_setup_menu_graphic"));
		GUI.skin.label.normal.textColor = Color.gray;
		GUI.Label(new Rect(rectHG.x + 367f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf), lang_script._LANG("lang_setup_menu_sound"));
		GUI.skin.label.normal.textColor = Color.gray;
		GUI.Label(new Rect(rectHG.x + 668f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf), lang_script._LANG("lang_setup_menu_weather"));
		GUI.skin.label.normal.textColor = Color.gray;
		GUI.Label(new Rect(rectHG.x + 969f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf), lang_script._LANG("lang_setup_menu_controller"));
		GUI.skin.label.normal.textColor = Color.gray;
		GUI.Label(new Rect(rectHG.x + 1270f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf), lang_script._LANG("lang_setup_menu_keys"));
		GUI.skin.label.fontSize = (int)(20f / utils.sf);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(new Rect(rectHG.x + 425f / utils.sf, rectHG.y + 308f / utils.sf, 236f / utils.sf, 68f / utils.sf), lang_script._LANG("lang_setup_shadow_off"));
		GUI.Label(new Rect(rectHG.x + 682f / utils.sf, rectHG.y + 308f / utils.sf, 236f / utils.sf, 68f / utils.sf), lang_script._LANG("lang_setup_shadow_hard"));
		GUI.Label(new Rect(rectHG.x + 940f / utils.sf, rectHG.y + 308f / utils.sf, 236f / utils.sf, 68f / utils.sf), lang_script._LANG("lang_setup_shadow_soft"));
		// The selected shadow mode gets the frame texture drawn over its button, in the rectangle
		// that Event_Setup_Grafik checks for that value.
		if (show_shadow == 0)
		{
			GUI.DrawTexture(new Rect(rectHG.x + 425f / utils.sf, rectHG.y + 308f / utils.sf, 236f / utils.sf, 68f / utils.sf), bmpRahmen);
		}
		if (show_shadow == 1)
		{
			GUI.DrawTexture(new Rect(rectHG.x + 682f / utils.sf, rectHG.y + 308f / utils.sf, 236f / utils.sf, 68f / utils.sf), bmpRahmen);
		}
		if (show_shadow == 2)
		{
			GUI.DrawTexture(new Rect(rectHG.x + 940f / utils.sf, rectHG.y + 308f / utils.sf, 236f / utils.sf, 68f / utils.sf), bmpRahmen);
		}
		GUI.Label(new Rect(rectHG.x + 426f / utils.sf, rectHG.y + 399f / utils.sf, 749f / utils.sf, 34f / utils.sf), lang_script._LANG("lang_setup_camera_far"));
		// Keeps the old value so the camera is updated only on frames where the slider moved; the
		// cast to int truncates, so a slider value of 1234.9 is stored as 1234.
		int _show_farclip = show_farclip;
		show_farclip = (int)GUI.HorizontalSlider(new Rect(rectHG.x + 426f / utils.sf, rectHG.y + 438f / utils.sf, 749f / utils.sf, 34f / utils.sf), show_farclip, 500f, 2000f);
		if (show_farclip != _show_farclip)
		{
			Setze_Weitsicht();
		}
		GUI.Label(new Rect(rectHG.x + 426f / utils.sf, rectHG.y + 498f / utils.sf, 749f / utils.sf, 34f / utils.sf), lang_script._LANG("lang_setup_trees_far"));
		// Moving the tree slider calls Setze_Terrain on each frame the int value changes, which
		// rewrites the settings of every terrain under MAP/TERRAIN.
		int _show_trees_distance = show_trees_distance;
		show_trees_distance = (int)GUI.HorizontalSlider(new Rect(rectHG.x + 426f / utils.sf, rectHG.y + 537f / utils.sf, 749f / utils.sf, 34f / utils.sf), show_trees_distance, 500f, 2000f);
		if (show_trees_distance != _show_trees_distance)
		{
			Setze_Terrain();
		}
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		GUI.Label(new Rect(rectHG.x + 426f / utils.sf, rectHG.y + 595f / utils.sf, 749f / utils.sf, 34f / utils.sf), lang_script._LANG("lang_setup_rear_mirror"));
		// The check mark is drawn in the same 44 by 48 rectangle that the click handler checks.
		if (show_rueckspiegel == 1)
		{
			GUI.DrawTexture(new Rect(rectHG.x + 763f / utils.sf, rectHG.y + 595f / utils.sf, 44f / utils.sf, 48f / utils.sf), bmpHaken);
		}
		GUI.skin.label.fontSize = (int)(24f / utils.sf);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(new Rect(rectHG.x + 682f / utils.sf, rectHG.y + 898f / utils.sf, 237f / utils.sf, 68f / utils.sf), lang_script._LANG("lang_ok"));
	}

	public virtual void Init_Setup_Wetter()
	{
		bmpHG = (Texture2D)Resources.Load("gui/setup_wetter");
		rectHG = utils.GetRect(bmpHG);
		setup_modus = 3;
	}

	public virtual void Event_Setup_Wetter()
	{
		// The top row of four buttons selects the weather mode 0 to 3, and the row at y 433
		// selects the time-of-day mode; each one is applied at once.
		if (utils.MausRect(new Rect(rectHG.x + 285f / utils.sf, rectHG.y + 308f / utils.sf, 236f / utils.sf, 68f / utils.sf)))
		{
			Setze_Day_Weather(0);
		}
		if (utils.MausRect(new Rect(rectHG.x + 542f / utils.sf, rectHG.y + 308f / utils.sf, 236f / utils.sf, 68f / utils.sf)))
		{
			Setze_Day_Weather(1);
		}
		if (utils.MausRect(new Rect(rectHG.x + 800f / utils.sf, rectHG.y + 308f / utils.sf, 236f / utils.sf, 68f / utils.sf)))
		{
			Setze_Day_Weather(2);
		}
		if (utils.MausRect(new Rect(rectHG.x + 1056f / utils.sf, rectHG.y + 308f / utils.sf, 236f / utils.sf, 68f / utils.sf)))
		{
			Setze_Day_Weather(3);
		}
		if (utils.MausRect(new Rect(rectHG.x + 285f / utils.sf, rectHG.y + 433f / utils.sf, 236f / utils.sf, 68f / utils.sf)))
		{
			Setze_Day_Synchron(0);
		}
		if (utils.MausRect(new Rect(rectHG.x + 542f / utils.sf, rectHG.y + 433f / utils.sf, 236f / utils.sf, 68f / utils.sf)))
		{
			Setze_Day_Synchron(1);
		}
		if (utils.MausRect(new Rect(rectHG.x + 800f / utils.sf, rectHG.y + 433f / utils.sf, 236f / utils.sf, 68f / utils.sf)))
		{
			Setze_Day_Synchron(2);
		}
		if (utils.MausRect(new Rect(rectHG.x + 1056f / utils.sf, rectHG.y + 433f / utils.sf, 236f / utils.sf, 68f / utils.sf)))
		{
			Setze_Day_Synchron(3);
		}
		// Closes without calling Save_Options, so these weather choices are written only by
		// GAME_END or an editor disable.
		if (utils.MausRect(new Rect(rectHG.x + 682f / utils.sf, rectHG.y + 898f / utils.sf, 236f / utils.sf, 68f / utils.sf)))
		{
			setup_modus = 0;
			gui_script.CloseAll();
		}
	}

	public virtual void Draw_Setup_Wetter()
	{
		GUI.skin = my_skin;
		if (bmpHG != null)
		{
			GUI.DrawTexture(rectHG, bmpHG);
		}
		GUI.skin.label.font = gui_script.fntGUI;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.fontSize = (int)(30f / utils.sf);
		GUI.skin.label.normal.textColor = Color.white;
		GUI.skin.label.normal.textColor = Color.gray;
		GUI.Label(new Rect(rectHG.x + 66f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf), lang_script._LANG("lang_setup_menu_graphic"));
		GUI.skin.label.normal.textColor = Color.gray;
		GUI.Label(new Rect(rectHG.x + 367f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf), lang_script._LANG("lang_setup_menu_sound"));
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(new Rect(rectHG.x + 668f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf), lang_script._LANG("lang_setup_menu_weather"));
		GUI.skin.label.normal.textColor = Color.gray;
		GUI.Label(new Rect(rectHG.x + 969f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf), lang_script._LANG("lang_setup_menu_controller"));
		GUI.skin.label.normal.textColor = Color.gray;
		GUI.Label(new Rect(rectHG.x + 1270f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf), lang_script._LANG("lang_setup_menu_keys"));
		GUI.skin.label.fontSize = (int)(20f / utils.sf);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(new Rect(rectHG.x + 426f / utils.sf, rectHG.y + 267f / utils.sf, 749f / utils.sf, 40f / utils.sf), lang_script._LANG("lang_setup_weather_control"));
		GUI.Label(new Rect(rectHG.x + 285f / utils.sf, rectHG.y + 308f / utils.sf, 236f / utils.sf, 68f / utils.sf), lang_script._LANG("lang_setup_weather_dynamic"));
		GUI.Label(new Rect(rectHG.x + 542f / utils.sf, rectHG.y + 308f / utils.sf, 236f / utils.sf, 68f / utils.sf), lang_script._LANG("lang_setup_weather_sun"));
		GUI.Label(new Rect(rectHG.x + 800f / utils.sf, rectHG.y + 308f / utils.sf, 236f / utils.sf, 68f / utils.sf), lang_script._LANG("lang_setup_weather_cloudy"));
		GUI.Label(new Rect(rectHG.x + 1056f / utils.sf, rectHG.y + 308f / utils.sf, 236f / utils.sf, 68f / utils.sf), lang_script._LANG("lang_setup_weather_snow"));
		// Values outside 0 to 3 match no case, so no weather button gets a frame.
		switch (day_weather)
		{
		case 0:
			GUI.DrawTexture(new Rect(rectHG.x + 285f / utils.sf, rectHG.y + 308f / utils.sf, 236f / utils.sf, 68f / utils.sf), bmpRahmen);
			break;
		case 1:
			GUI.DrawTexture(new Rect(rectHG.x + 542f / utils.sf, rectHG.y + 308f / utils.sf, 236f / utils.sf, 68f / utils.sf), bmpRahmen);
			break;
		case 2:
			GUI.DrawTexture(new Rect(rectHG.x + 800f / utils.sf, rectHG.y + 308f / utils.sf, 236f / utils.sf, 68f / utils.sf), bmpRahmen);
			break;
		case 3:
			GUI.DrawTexture(new Rect(rectHG.x + 1056f / utils.sf, rectHG.y + 308f / utils.sf, 236f / utils.sf, 68f / utils.sf), bmpRahmen);
			break;
		}
		GUI.Label(new Rect(rectHG.x + 426f / utils.sf, rectHG.y + 390f / utils.sf, 749f / utils.sf, 40f / utils.sf), lang_script._LANG("lang_setup_weather_daytime_control"));
		GUI.Label(new Rect(rectHG.x + 285f / utils.sf, rectHG.y + 433f / utils.sf, 236f / utils.sf, 68f / utils.sf), lang_script._LANG("lang_setup_weather_dynamic"));
		GUI.Label(new Rect(rectHG.x + 542f / utils.sf, rectHG.y + 433f / utils.sf, 236f / utils.sf, 68f / utils.sf), lang_script._LANG("lang_setup_weather_morning"));
		GUI.Label(new Rect(rectHG.x + 800f / utils.sf, rectHG.y + 433f / utils.sf, 236f / utils.sf, 68f / utils.sf), lang_script._LANG("lang_setup_weather_noon"));
		GUI.Label(new Rect(rectHG.x + 1056f / utils.sf, rectHG.y + 433f / utils.sf, 236f / utils.sf, 68f / utils.sf), lang_script._LANG("lang_setup_weather_evening"));
		// Frames the selected time-of-day button, at the same positions as the weather row but at
		// y 433.
		switch (day_synchron)
		{
		case 0:
			GUI.DrawTexture(new Rect(rectHG.x + 285f / utils.sf, rectHG.y + 433f / utils.sf, 236f / utils.sf, 68f / utils.sf), bmpRahmen);
			break;
		case 1:
			GUI.DrawTexture(new Rect(rectHG.x + 542f / utils.sf, rectHG.y + 433f / utils.sf, 236f / utils.sf, 68f / utils.sf), bmpRahmen);
			break;
		case 2:
			GUI.DrawTexture(new Rect(rectHG.x + 800f / utils.sf, rectHG.y + 433f / utils.sf, 236f / utils.sf, 68f / utils.sf), bmpRahmen);
			break;
		case 3:
			GUI.DrawTexture(new Rect(rectHG.x + 1056f / utils.sf, rectHG.y + 433f / utils.sf, 236f / utils.sf, 68f / utils.sf), bmpRahmen);
			break;
		}
		// The label shows the current int value, e.g. 'minutes: 10' with the text taken from the
		// language table.
		GUI.Label(new Rect(rectHG.x + 426f / utils.sf, rectHG.y + 520f / utils.sf, 749f / utils.sf, 40f / utils.sf), lang_script._LANG("lang_day_period_minutes") + ": " + day_period);
		int _day_period = day_period;
		// Truncated to an int between 5 and 60; Setze_Day_Period runs only when that int changes.
		day_period = (int)GUI.HorizontalSlider(new Rect(rectHG.x + 426f / utils.sf, rectHG.y + 561f / utils.sf, 749f / utils.sf, 34f / utils.sf), day_period, 5f, 60f);
		if (day_period != _day_period)
		{
			Setze_Day_Period();
		}
		GUI.Label(new Rect(rectHG.x + 426f / utils.sf, rectHG.y + 617f / utils.sf, 749f / utils.sf, 40f / utils.sf), lang_script._LANG("lang_strength_fog") + " (" + show_fog + ")");
		int _show_fog = show_fog;
		// Fog runs from 3 to 9 on the slider; a change goes straight to Setze_Nebel, e.g. 5 gives
		// a fog density of 0.0005.
		show_fog = (int)GUI.HorizontalSlider(new Rect(rectHG.x + 426f / utils.sf, rectHG.y + 657f / utils.sf, 749f / utils.sf, 34f / utils.sf), show_fog, 3f, 9f);
		if (show_fog != _show_fog)
		{
			Setze_Nebel();
		}
		GUI.skin.label.fontSize = (int)(24f / utils.sf);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(new Rect(rectHG.x + 682f / utils.sf, rectHG.y + 898f / utils.sf, 237f / utils.sf, 68f / utils.sf), lang_script._LANG("lang_ok"));
	}

	public virtual void Init_Setup_Controller()
	{
		bmpHG = (Texture2D)Resources.Load("gui/setup_controller");
		rectHG = utils.GetRect(bmpHG);
		setup_modus = 4;
	}

	public virtual void Event_Setup_Controller()
	{
		// Toggles stop_reverse in the rectangle where Draw_Setup_Controller draws its check mark;
		// the trucks get the new value only when Live_Change runs.
		if (utils.MausRect(new Rect(rectHG.x + 440f / utils.sf, rectHG.y + 695f / utils.sf, 44f / utils.sf, 48f / utils.sf)))
		{
			if (stop_reverse)
			{
				stop_reverse = false;
			}
			else
			{
				stop_reverse = true;
			}
		}
		// Only this page's OK saves before closing, so the two slider values and the reverse
		// toggle are written to PlayerPrefs here.
		if (utils.MausRect(new Rect(rectHG.x + 682f / utils.sf, rectHG.y + 898f / utils.sf, 236f / utils.sf, 68f / utils.sf)))
		{
			Save_Options();
			setup_modus = 0;
			gui_script.CloseAll();
		}
	}

	public virtual void Draw_Setup_Controller()
	{
		GUI.skin = my_skin;
		if (bmpHG != null)
		{
			GUI.DrawTexture(rectHG, bmpHG);
		}
		GUI.skin.label.font = gui_script.fntGUI;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.fontSize = (int)(30f / utils.sf);
		GUI.skin.label.normal.textColor = Color.white;
		GUI.skin.label.normal.textColor = Color.gray;
		GUI.Label(new Rect(rectHG.x + 66f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf), lang_script._LANG("lang_setup_menu_graphic"));
		GUI.skin.label.normal.textColor = Color.gray;
		GUI.Label(new Rect(rectHG.x + 367f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf), lang_script._LANG("lang_setup_menu_sound"));
		GUI.skin.label.normal.textColor = Color.gray;
		GUI.Label(new Rect(rectHG.x + 668f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf), lang_script._LANG("lang_setup_menu_weather"));
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(new Rect(rectHG.x + 969f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf), lang_script._LANG("lang_setup_menu_controller"));
		GUI.skin.label.normal.textColor = Color.gray;
		GUI.Label(new Rect(rectHG.x + 1270f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf), lang_script._LANG("lang_setup_menu_keys"));
		GUI.skin.label.normal.textColor = Color.white;
		GUI.skin.label.fontSize = (int)(20f / utils.sf);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(rectHG.x + 40f / utils.sf, rectHG.y + 280f / utils.sf, 1520f / utils.sf, 40f / utils.sf), string.Empty + lang_script._LANG("lang_truck_config"));
		GUI.Label(new Rect(rectHG.x + 426f / utils.sf, rectHG.y + 314f / utils.sf, 749f / utils.sf, 40f / utils.sf), lang_script._LANG("lang_action_steering"));
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		GUI.Label(new Rect(rectHG.x + 426f / utils.sf, rectHG.y + 314f / utils.sf, 749f / utils.sf, 40f / utils.sf), lang_script._LANG("lang_steering_direct"));
		GUI.skin.label.alignment = TextAnchor.MiddleRight;
		GUI.Label(new Rect(rectHG.x + 426f / utils.sf, rectHG.y + 314f / utils.sf, 749f / utils.sf, 40f / utils.sf), lang_script._LANG("lang_steering_indirect"));
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		// The left value is larger than the right, so dragging to the right lowers config_steer
		// from 20 toward 0.1, under the labels for direct on the left and indirect on the right.
		config_steer = GUI.HorizontalSlider(new Rect(rectHG.x + 426f / utils.sf, rectHG.y + 348f / utils.sf, 749f / utils.sf, 34f / utils.sf), config_steer, 20f, 0.1f);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(rectHG.x + 426f / utils.sf, rectHG.y + 405f / utils.sf, 749f / utils.sf, 40f / utils.sf), lang_script._LANG("lang_less_steering_high_speed"));
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		GUI.Label(new Rect(rectHG.x + 426f / utils.sf, rectHG.y + 405f / utils.sf, 749f / utils.sf, 40f / utils.sf), lang_script._LANG("lang_steering_soft"));
		GUI.skin.label.alignment = TextAnchor.MiddleRight;
		GUI.Label(new Rect(rectHG.x + 426f / utils.sf, rectHG.y + 405f / utils.sf, 749f / utils.sf, 40f / utils.sf), lang_script._LANG("lang_steering_strong"));
		// The range is reversed here as well: the left end, labelled soft, gives 5 and the right
		// end, labelled strong, gives 1.
		config_steer_reduce = GUI.HorizontalSlider(new Rect(rectHG.x + 426f / utils.sf, rectHG.y + 439f / utils.sf, 749f / utils.sf, 34f / utils.sf), config_steer_reduce, 5f, 1f);
		if (stop_reverse)
		{
			GUI.DrawTexture(new Rect(rectHG.x + 440f / utils.sf, rectHG.y + 695f / utils.sf, 44f / utils.sf, 48f / utils.sf), bmpHaken);
		}
		GUI.skin.label.fontSize = (int)(24f / utils.sf);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(new Rect(rectHG.x + 682f / utils.sf, rectHG.y + 898f / utils.sf, 237f / utils.sf, 68f / utils.sf), lang_script._LANG("lang_ok"));
	}

	public virtual void Init_Setup_Tasten()
	{
		bmpHG = (Texture2D)Resources.Load("gui/setup_tasten");
		rectHG = utils.GetRect(bmpHG);
		setup_modus = 5;
	}

	public virtual void Event_Setup_Tasten()
	{
		// Key changes go through cInput as they happen, so OK only closes the page.
		if (utils.MausRect(new Rect(rectHG.x + 682f / utils.sf, rectHG.y + 898f / utils.sf, 236f / utils.sf, 68f / utils.sf)))
		{
			setup_modus = 0;
			gui_script.CloseAll();
		}
	}

	public virtual void Draw_Setup_Tasten()
	{
		GUI.skin = my_skin;
		if (bmpHG != null)
		{
			GUI.DrawTexture(rectHG, bmpHG);
		}
		GUI.skin.label.font = gui_script.fntGUI;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.fontSize = (int)(30f / utils.sf);
		GUI.skin.label.normal.textColor = Color.white;
		GUI.skin.label.normal.textColor = Color.gray;
		GUI.Label(new Rect(rectHG.x + 66f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf), lang_script._LANG("lang_setup_menu_graphic"));
		GUI.skin.label.normal.textColor = Color.gray;
		GUI.Label(new Rect(rectHG.x + 367f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf), lang_script._LANG("lang_setup_menu_sound"));
		GUI.skin.label.normal.textColor = Color.gray;
		GUI.Label(new Rect(rectHG.x + 668f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf), lang_script._LANG("lang_setup_menu_weather"));
		GUI.skin.label.normal.textColor = Color.gray;
		GUI.Label(new Rect(rectHG.x + 969f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf), lang_script._LANG("lang_setup_menu_controller"));
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(new Rect(rectHG.x + 1270f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf), lang_script._LANG("lang_setup_menu_keys"));
		// One row per cInput entry, 50 units apart starting at 280: row 3 sits at 280 + 150 = 430,
		// divided by utils.sf. Column 0 is shown as a box, and columns 1 and 2 are buttons.
		for (int i = 0; i < cInput.length; i++)
		{
			float rowY = rectHG.y + (280 + i * 50) / utils.sf;
			GUI.Box(new Rect(rectHG.x + 35f / utils.sf, rowY, 300f / utils.sf, 50f / utils.sf), cInput.GetText(i, 0));
			// Unlike the other pages, these buttons are IMGUI buttons handled inside OnGUI, so the
			// click is caught here and not by Update.
			if (GUI.Button(new Rect(rectHG.x + 732f / utils.sf, rowY, 400f / utils.sf, 50f / utils.sf), cInput.GetText(i, 1)))
			{
				cInput.ChangeKey(i, 1);
			}
			if (GUI.Button(new Rect(rectHG.x + 1148f / utils.sf, rowY, 400f / utils.sf, 50f / utils.sf), cInput.GetText(i, 2)))
			{
				cInput.ChangeKey(i, 2);
			}
		}
		GUI.skin.label.fontSize = (int)(24f / utils.sf);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(new Rect(rectHG.x + 682f / utils.sf, rectHG.y + 898f / utils.sf, 237f / utils.sf, 68f / utils.sf), lang_script._LANG("lang_ok"));
	}

	public virtual void Menue_Leiste_Setup()
	{
		// Tab hit boxes match the tab label rectangles drawn on every page; clicking a tab reloads
		// that page even if it is already open.
		if (utils.MausRect(new Rect(rectHG.x + 66f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf)))
		{
			Init_Setup_Grafik();
		}
		if (utils.MausRect(new Rect(rectHG.x + 668f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf)))
		{
			Init_Setup_Wetter();
		}
		if (utils.MausRect(new Rect(rectHG.x + 969f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf)))
		{
			Init_Setup_Controller();
		}
		if (utils.MausRect(new Rect(rectHG.x + 1270f / utils.sf, rectHG.y + 178f / utils.sf, 253f / utils.sf, 53f / utils.sf)))
		{
			Init_Setup_Tasten();
		}
	}

	public virtual void Setze_TreesBillboard()
	{
		// Applies show_trees_billboard only to Terrain.activeTerrain, and does nothing when there
		// is no active terrain.
		if (Terrain.activeTerrain != null)
		{
			Terrain.activeTerrain.treeBillboardDistance = show_trees_billboard;
		}
	}

	public virtual void Setze_Terrain()
	{
		Debug.Log("Setze_Terrain");
		// Returns silently when the MAP/TERRAIN object is missing, so the slider can move with no
		// effect.
		GameObject terrainRoot = GameObject.Find("MAP/TERRAIN");
		if (terrainRoot == null)
		{
			return;
		}
		foreach (Transform child in terrainRoot.transform)
		{
			// Every child of MAP/TERRAIN is expected to have a Terrain component, since its
			// properties are set without a null check.
			Terrain terrain = (Terrain)child.GetComponent(typeof(Terrain));
			terrain.treeDistance = show_trees_distance;
			terrain.treeCrossFadeLength = 40f;
			// The billboard distance follows the tree distance at one eighth: 2000 gives 250, 500
			// gives 62.5. Cross-fade and detail settings are fixed values written over each time.
			terrain.treeBillboardDistance = show_trees_distance * 0.125f;
			terrain.detailObjectDistance = 200f;
			terrain.detailObjectDensity = 0.5f;
		}
	}

	public virtual void Setze_Shader()
	{
		// Bloom is on only when show_bloom is exactly 1; Get_Options loads it with a default of 0.
		if (show_bloom == 1)
		{
			bloom_script.enabled = true;
		}
		else
		{
			bloom_script.enabled = false;
		}
	}

	public virtual void Setze_Weitsicht()
	{
		// Skipped when GameScript is missing from this object; otherwise the int distance becomes
		// the camera's float far clip plane.
		if (game_script != null)
		{
			((Camera)game_script.FPC_main_camera.GetComponent(typeof(Camera))).farClipPlane = show_farclip;
		}
	}

	public virtual void Setze_Schatten()
	{
		GameObject sunMoon = GameObject.Find("Sun_Moon");
		if (sunMoon != null)
		{
			// Only 0, 1 and 2 map to None, Hard and Soft; any other value leaves the light's
			// shadows as they were.
			switch (show_shadow)
			{
			case 0:
				((Light)sunMoon.GetComponent(typeof(Light))).shadows = LightShadows.None;
				break;
			case 1:
				((Light)sunMoon.GetComponent(typeof(Light))).shadows = LightShadows.Hard;
				break;
			case 2:
				((Light)sunMoon.GetComponent(typeof(Light))).shadows = LightShadows.Soft;
				break;
			}
		}
		// Shadow distance is set to 300 on every call, even when Sun_Moon is not found.
		QualitySettings.shadowDistance = 300f;
	}

	public virtual void Setze_Day_Synchron(int wie)
	{
		// The mode is stored before it is applied, so Setze_Wetter and Save_Options see the new
		// choice.
		day_synchron = wie;
		Debug.Log("Setze_Day_Synchron() : " + wie);
		switch (day_synchron)
		{
		// Dynamic time leaves startTime as it was and turns static weather off.
		case 0:
			StartCoroutine_Auto(Static_Weather(false));
			break;
		// The fixed modes set a start time, 0.3 for the button labelled morning, then turn static
		// weather on; values outside 0 to 3 are only stored and logged.
		case 1:
			unistorm_script.startTime = 0.3f;
			StartCoroutine_Auto(Static_Weather(true));
			break;
		case 2:
			unistorm_script.startTime = 0.5f;
			StartCoroutine_Auto(Static_Weather(true));
			break;
		case 3:
			unistorm_script.startTime = 0.9f;
			StartCoroutine_Auto(Static_Weather(true));
			break;
		}
	}

	public virtual void Setze_Day_Period()
	{
		// Copies the stored day length into the weather system without any further checks.
		unistorm_script.dayLength = day_period;
	}

	public virtual void Setze_Day_Weather(int wie)
	{
		Debug.Log("Setze_Day_Weather() " + wie);
		day_weather = wie;
		// Each mode sets weatherForecaster, 8, 8, 4 or 3, and chooses whether the weather stays
		// static; only 0, dynamic, leaves it off.
		switch (day_weather)
		{
		case 0:
			unistorm_script.weatherForecaster = 8;
			StartCoroutine_Auto(Static_Weather(false));
			break;
		case 1:
			unistorm_script.weatherForecaster = 8;
			StartCoroutine_Auto(Static_Weather(true));
			break;
		case 2:
			unistorm_script.weatherForecaster = 4;
			StartCoroutine_Auto(Static_Weather(true));
			break;
		case 3:
			unistorm_script.weatherForecaster = 3;
			StartCoroutine_Auto(Static_Weather(true));
			break;
		}
	}

	public virtual IEnumerator Static_Weather(bool zustand)
	{
		// StartCoroutine runs this body up to its first yield at once, so these fields are set
		// before the caller's next line.
		unistorm_script.temperature = 10;
		unistorm_script.monthCounter = 12;
		unistorm_script.staticWeather = zustand;
		unistorm_script.timeStopped = false;
		// In static mode the day length is held at 10 until the next fixed update, then set back
		// to day_period; e.g. with day_period 30, dayLength is 10 for that step and then 30.
		if (zustand)
		{
			unistorm_script.dayLength = 10;
		}
		else
		{
			Setze_Day_Period();
		}
		// After one physics step the stored day length is applied again, whichever branch ran
		// above.
		yield return new WaitForFixedUpdate();
		Setze_Day_Period();
	}

	/// <summary>
	/// This applies all stored weather settings in one call. Setze_Day_Period runs again after the
	/// coroutines have started, and Setze_Nebel after it, so dayLength and fog are set straight
	/// away.
	/// </summary>
	public virtual void Setze_Wetter()
	{
		Setze_Day_Synchron(day_synchron);
		// The weather call runs after the time call, and each one starts its own coroutine, so the
		// staticWeather value left set is the one this call chooses.
		Setze_Day_Weather(day_weather);
		Setze_Day_Period();
		Setze_Nebel();
	}

	public virtual void Setze_Nebel()
	{
		// The int strength is scaled down: 7 gives 0.0007, and the range 3 to 9 gives 0.0003 to
		// 0.0009.
		unistorm_script.fogDensity = show_fog / 10000f;
	}

	public virtual void Set_Ambient_Volume()
	{
		GameObject ambientSound = GameObject.Find("AMBIENT_SOUND");
		if (ambientSound != null)
		{
			// Each child of AMBIENT_SOUND must carry an AudioSource; all of them get the same
			// volume, and nothing happens if the parent is missing.
			foreach (Transform child in ambientSound.transform)
			{
				((AudioSource)child.GetComponent(typeof(AudioSource))).volume = vol_ambient;
			}
		}
	}

	public virtual void Live_Change()
	{
		// Looks up truck1 to truck9 by name and skips any that are not found.
		for (int i = 1; i <= 9; i++)
		{
			GameObject truck = GameObject.Find("truck" + i);
			if (truck != null)
			{
				// A truck that is found must have both CarControl and CarSettings, which receive
				// the motor, brake, reverse-stop and ESP values.
				CarControl carControl = (CarControl)truck.GetComponent(typeof(CarControl));
				carControl.motorPerformancePeak = config_motor;
				carControl.brakeMax = config_brake;
				carControl.reverseRequiresStop = stop_reverse;
				CarSettings carSettings = (CarSettings)truck.GetComponent(typeof(CarSettings));
				carSettings.espLevel = config_esp;
			}
		}
	}

	public virtual float Make_DeadZone(float wert)
	{
		// Values from -config_dead to config_dead, both ends included, become 0: with 0.001, an
		// input of 0.0005 returns 0 and 0.002 comes back unchanged. NaN fails both comparisons, so
		// it also returns 0.
		if (!(wert < 0f - config_dead) && !(wert > config_dead))
		{
			wert = 0f;
		}
		return wert;
	}

	public virtual void Get_Options()
	{
		// With this flag false, the high defaults are used: far clip 2000, tree distance 2000 and
		// the Fantastic quality level.
		bool useLowDefaults = false;
		show_radio = PlayerPrefs.GetInt("show_radio", 1);
		show_shadow = PlayerPrefs.GetInt("show_shadow", 2);
		// Each value falls back to its default when no key is stored.
		show_farclip = PlayerPrefs.GetInt("show_farclip", (!useLowDefaults) ? 2000 : 1600);
		// The stored distance is clamped to the slider's 500 to 2000 range, e.g. 3000 is read back
		// as 2000.
		if (show_farclip < 500)
		{
			show_farclip = 500;
		}
		if (show_farclip > 2000)
		{
			show_farclip = 2000;
		}
		show_rueckspiegel = PlayerPrefs.GetInt("show_rueckspiegel", 0);
		show_dof = PlayerPrefs.GetInt("show_dof", 0);
		show_bloom = PlayerPrefs.GetInt("show_bloom", 0);
		show_trees_billboard = PlayerPrefs.GetInt("show_trees_billboard", 50);
		show_trees_distance = PlayerPrefs.GetInt("show_trees_distance", (!useLowDefaults) ? 2000 : 1000);
		QualityLevel defaultQuality = ((!useLowDefaults) ? QualityLevel.Fantastic : QualityLevel.Fastest);
		// The quality level is stored as an int and applied at once, with the matching SSAO
		// setting.
		int qualityLevel = PlayerPrefs.GetInt("rnd_quality", (int)defaultQuality);
		QualitySettings.SetQualityLevel(qualityLevel);
		MenuSettingsGraphics.SetSSAOForQualityLevel(qualityLevel);
		day_weather = PlayerPrefs.GetInt("day_weather", 0);
		day_synchron = PlayerPrefs.GetInt("day_synchron", 0);
		day_period = PlayerPrefs.GetInt("day_period", 10);
		show_fog = PlayerPrefs.GetInt("show_fog", 7);
		// Fog is clamped to 3 to 9, the same range as its slider; other loaded values are used as
		// stored.
		if (show_fog < 3)
		{
			show_fog = 3;
		}
		if (show_fog > 9)
		{
			show_fog = 9;
		}
		config_esp = PlayerPrefs.GetFloat("config_esp", 0.5f);
		config_motor = PlayerPrefs.GetFloat("config_motor", 0.1f);
		config_dead = PlayerPrefs.GetFloat("config_dead", 0.001f);
		config_brake = PlayerPrefs.GetFloat("config_brake", 0.5f);
		config_steer = PlayerPrefs.GetFloat("config_steer", 10f);
		config_steer_reduce = PlayerPrefs.GetFloat("config_steer_reduce", 1.5f);
		// Any nonzero stored int turns tilt steering on.
		use_steering_tilt = 0 != PlayerPrefs.GetInt("use_steering_tilt", 0);
		// Only an exact 1 means true; any other stored value gives false.
		if (PlayerPrefs.GetInt("config_stop_reverse", 0) == 1)
		{
			stop_reverse = true;
		}
		else
		{
			stop_reverse = false;
		}
		vol_motor = PlayerPrefs.GetFloat("config_vol_motor", 1f);
		vol_ambient = PlayerPrefs.GetFloat("config_vol_ambient", 0.5f);
		vol_weather = PlayerPrefs.GetFloat("config_vol_weather", 0.5f);
		// Applies the loaded weather and ambient volume at once; shadows, view distance and bloom
		// are applied later by Awake and Start.
		Setze_Wetter();
		Set_Ambient_Volume();
	}

	public virtual void Save_Options()
	{
		Debug.Log("Save_Options()");
		// Each setting goes back under the key that Get_Options reads.
		PlayerPrefs.SetInt("show_shadow", show_shadow);
		PlayerPrefs.SetInt("show_farclip", show_farclip);
		PlayerPrefs.SetInt("show_rueckspiegel", show_rueckspiegel);
		PlayerPrefs.SetInt("show_dof", show_dof);
		PlayerPrefs.SetInt("show_bloom", show_bloom);
		PlayerPrefs.SetInt("show_trees_billboard", show_trees_billboard);
		PlayerPrefs.SetInt("show_trees_distance", show_trees_distance);
		PlayerPrefs.SetInt("day_weather", day_weather);
		PlayerPrefs.SetInt("day_synchron", day_synchron);
		PlayerPrefs.SetInt("day_period", day_period);
		PlayerPrefs.SetInt("show_fog", show_fog);
		PlayerPrefs.SetFloat("config_esp", config_esp);
		PlayerPrefs.SetFloat("config_motor", config_motor);
		PlayerPrefs.SetFloat("config_dead", config_dead);
		PlayerPrefs.SetFloat("config_brake", config_brake);
		PlayerPrefs.SetFloat("config_steer", config_steer);
		PlayerPrefs.SetFloat("config_steer_reduce", config_steer_reduce);
		// Booleans are saved as 1 or 0, the form Get_Options reads back.
		PlayerPrefs.SetInt("use_steering_tilt", (!use_steering_tilt) ? 0 : 1);
		if (stop_reverse)
		{
			PlayerPrefs.SetInt("config_stop_reverse", 1);
		}
		else
		{
			PlayerPrefs.SetInt("config_stop_reverse", 0);
		}
		PlayerPrefs.SetFloat("config_vol_motor", vol_motor);
		PlayerPrefs.SetFloat("config_vol_ambient", vol_ambient);
		PlayerPrefs.SetFloat("config_vol_weather", vol_weather);
		// Saves the quality level active now, whatever set it, so Get_Options restores it on the
		// next start.
		PlayerPrefs.SetInt("rnd_quality", QualitySettings.GetQualityLevel());
	}

	public virtual void Make_CInput()
	{
		// Each SetKey gives an action name a primary and a secondary input, and each SetAxis is
		// built from action names that must already be defined above it.
		cInput.Init();
		cInput.SetKey("SteerLeft", "LeftArrow", "Joy1 Axis 1-");
		cInput.SetKey("SteerRight", "RightArrow", "Joy1 Axis 1+");
		// A two-key axis: the first named action is the negative side and the second the positive
		// side.
		cInput.SetAxis("Steer", "SteerLeft", "SteerRight", 1f, 3f);
		string neg = "Joy1 Axis 3-";
		cInput.SetKey("AccelBtn", "UpArrow", neg);
		// Accel and Brake are single-key axes; on the joystick they split axis 3, with the
		// negative half for accel and the positive half for brake.
		cInput.SetAxis("Accel", "AccelBtn", 1f, 3f);
		cInput.SetKey("BrakeBtn", "DownArrow", "Joy1 Axis 3+");
		cInput.SetAxis("Brake", "BrakeBtn", 1f, 3f);
		cInput.SetKey("GearToggle", "G", "Joystick1Button1");
		// "None" leaves both inputs of these actions unbound until the player sets them on the
		// keys page.
		cInput.SetKey("GearForward", "None", "None");
		cInput.SetKey("GearReverse", "None", "None");
		cInput.SetKey("Horn", "H", "Joystick1Button8");
		cInput.SetKey("Light", "L", "Joystick1Button0");
		cInput.SetKey("Tow", "T", "Joystick1Button6");
		cInput.SetKey("View", "C", "Joystick1Button9");
		cInput.SetKey("ViewVertUp", "Keypad2", "Joy1 Axis 5-");
		cInput.SetKey("ViewVertDown", "Keypad8", "Joy1 Axis 5+");
		cInput.SetAxis("ViewVert", "ViewVertDown", "ViewVertUp", 1f, 3f);
		cInput.SetKey("ViewHorzLeft", "Keypad6", "Joy1 Axis 4-");
		cInput.SetKey("ViewHorzRight", "Keypad4", "Joy1 Axis 4+");
		cInput.SetAxis("ViewHorz", "ViewHorzLeft", "ViewHorzRight", 1f, 3f);
		cInput.SetKey("ViewZoomIn", "KeypadPlus", "Joystick1Button5");
		cInput.SetKey("ViewZoomOut", "KeypadMinus", "Joystick1Button4");
		cInput.SetAxis("ViewZoom", "ViewZoomIn", "ViewZoomOut", 1f, 3f);
		cInput.SetKey("MapUI", "M", "Joystick1Button2");
		cInput.SetKey("Radio", "R", "Joystick1Button3");
		cInput.SetKey("Menu", "Space", "Joystick1Button7");
		cInput.SetKey("Unused", "None", "None");
	}
}
