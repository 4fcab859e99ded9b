/*
 * Draws the in-game menu bar and modal dialogs with immediate-mode GUI, scaled to screen height
 * through utils.sf. Update routes left clicks to the open dialog first and otherwise only checks
 * the setup button, while OnGUI draws either the dialog alone or the menu. Opening the menu or a
 * dialog sets Time.timeScale to 0 and closing sets it back to 1, except that cancelling a dialog
 * keeps the game paused while the menu is open.
 */
using UnityEngine;

[System.Serializable]
public class GUIScript : MonoBehaviour {

	private WirtschaftScript wirtschaft_script;
	private SetupScript setup_script;
	private AchievementScript achievement_script;
	public PreviewScript preview_script;
	private GameScript game_script;
	private TruckScript truck_script;
	private LanguageScript lang_script;

	private Texture2D bmpButtonAn;
	private Texture2D bmpButtonAus;
	private Texture2D bmpButtonMenu;
	private Rect[] rectMenu;
	string[] txtMenu;
	/// <summary>
	/// Index of the highlighted menu button; Show_Setup sets 3, CloseAll 0.
	/// </summary>
	private int menu_modus = -1;
	/// <summary>
	/// Set once Init_Menu has built the button rects, which OnGUI does on the first frame the menu
	/// shows.
	/// </summary>
	private bool menu_berechnet;
	
	public Rect rectDialog;
	public Texture2D bmpDialog;
	public float sfDialog;
	private string txtDialog;
	private Rect rectTxtDialog;
	/// <summary>
	/// Chosen by the caller of Init_Dialog: type 2 has a single OK button, 91 and 98 have Cancel
	/// and OK.
	/// </summary>
	private int typDialog;
	/// <summary>
	/// Cancel in types 91 and 98 writes 0; no other value is written in this class.
	/// </summary>
	public int retDialog;
	
	public bool tutorial_an;
	
  	Vector2 scrollPosition;
	
	public Font fntGUI;
	
	public bool gui_an;
	public bool dialog_an;
	
	private GameObject objInput;
	
		public virtual void Awake () {
		fntGUI = (Font)Resources.Load("fonts/Arial");
		
		gui_an = false;
	}
	
	public virtual void Start () {
		wirtschaft_script = (WirtschaftScript)GetComponent(typeof(WirtschaftScript));
		setup_script = (SetupScript)GetComponent(typeof(SetupScript));
		achievement_script = (AchievementScript)GetComponent(typeof(AchievementScript));
		game_script = (GameScript)GetComponent(typeof(GameScript));
		truck_script = (TruckScript)GetComponent(typeof(TruckScript));
		lang_script = (LanguageScript)GetComponent(typeof(LanguageScript));
		
		gui_an = false;
		dialog_an = false;
		
		objInput = GameObject.Find("cInput");

		txtMenu = new string[]{lang_script._LANG("lang_menu_main"), lang_script._LANG("lang_menu_orders"), lang_script._LANG("lang_menu_trucks"), lang_script._LANG("lang_menu_setup")};
	}
	
	public virtual void Update (){
		
		// Layout numbers are in units of a 1000-pixel-high screen: at 1080 pixels sf is about
		// 0.926, so a 294-unit button is about 317 pixels wide.
		utils.sf = 1000f / Screen.height; // aktuelle ScaleFactor GUI
		// Touches act as mouse input while any GUI is visible or the left button is held.
		bool simMouse = IsVisible();
		if (!simMouse) {
			simMouse = Input.GetMouseButton(0);
		}
		Input.simulateMouseWithTouches = simMouse;
		
		if (Input.GetKeyDown("mouse 0")){ // Links-Klick in GUI
			// An open dialog takes the click, so the menu behind it cannot react.
			if (dialog_an == true) {
				Event_Dialog();	return;
			} else {
				if (gui_an == true){
					// Only menu button 3, setup, reacts to clicks here.
					if (utils.MausRect(rectMenu[3])) {Show_Setup();}
				}
			}
		}
		
	}
	
	public virtual void OnGUI () {

		// While a dialog is open only the dialog is drawn.
		if (dialog_an == true) {
			GUI.depth = 3; Draw_Dialog();  GUI.depth = 0;
			return;
		}
		
		if (gui_an == true){
			if (menu_berechnet == false) Init_Menu ();
			GUI.depth = 2; Draw_Menu(); GUI.depth = 0;
		}
		
	}
	
	public virtual bool IsVisible () {
		return dialog_an || gui_an || tutorial_an;
	}
	
	public virtual void Init_Menu () {
		rectMenu = new Rect[5];
		// Five buttons 294 units wide with 12-unit gaps, starting 38 units right of and 27 below
		// the corner of utils.rectHG.
		rectMenu[0] = new Rect(utils.rectHG.x + 38 / utils.sf, utils.rectHG.y + 27 / utils.sf, 294 / utils.sf, 117 / utils.sf); 
		rectMenu[1] = new Rect(utils.rectHG.x + 344 / utils.sf, utils.rectHG.y + 27 / utils.sf, 294 / utils.sf, 117 / utils.sf); 
		rectMenu[2] = new Rect(utils.rectHG.x + 650 / utils.sf, utils.rectHG.y + 27 / utils.sf, 294 / utils.sf, 117 / utils.sf); 
		rectMenu[3] = new Rect(utils.rectHG.x + 956 / utils.sf, utils.rectHG.y + 27 / utils.sf, 294 / utils.sf, 117 / utils.sf); 
		rectMenu[4] = new Rect(utils.rectHG.x + 1262 / utils.sf, utils.rectHG.y + 27 / utils.sf, 294 / utils.sf, 117 / utils.sf);
		
		bmpButtonMenu = (Texture2D)Resources.Load("gui/btn_menue");
		
		menu_berechnet = true;
	}
	
	public virtual void Draw_Menu () {
		// Menu
		for (int n = 0; n < 5; n++) {
			// The active button is opaque and the others are drawn at 40% alpha.
			if (n == menu_modus){
				var col = GUI.color; col.a = 1f; GUI.color = col;
			} else {
				var col = GUI.color; col.a = 0.4f; GUI.color = col;
			}
			
			GUI.skin.label.font = fntGUI;
			GUI.skin.label.fontSize = (int)(30 / utils.sf);	
			GUI.DrawTexture(rectMenu[n], bmpButtonMenu);
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.skin.label.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			// txtMenu has four entries, so the fifth button has no label.
			if (n < txtMenu.Length) GUI.Label (rectMenu[n], txtMenu[n]);
			
		}		
	
	}
	
	public virtual void ShowGUI (){

		preview_script = (PreviewScript) GameObject.Find ("PREVIEW").GetComponent(typeof(PreviewScript));		
		
		gui_an = true;
		// Pauses the game while the menu is open.
		Time.timeScale = 0f;
		
	}
	
	public virtual void CloseAll () {
		Debug.Log("CloseAll() ...");
		setup_script.setup_modus = 0;
		wirtschaft_script.menu_modus = 0;
		
		gui_an = false;
		Time.timeScale = 1;
		
		menu_modus = 0;
	}
	
	public virtual void Show_Setup () {
		wirtschaft_script.menu_modus = 0;
		
		ShowGUI();
		menu_modus = 3;
		setup_script.Init_Setup_Grafik();
	}

	/// <summary>
	/// Types 2, 91 and 98 load their texture. Any other type reuses whatever bmpDialog already
	/// holds.
	/// </summary>
	public virtual void Init_Dialog (int typ, string txt) {
	
		Debug.Log ("Init_Dialog() " + typ + " " + txt);
	
		typDialog = typ;	
		txtDialog = txt;
		
		if (typ == 2) bmpDialog = (Texture2D)Resources.Load("gui/dialog_ok");
		if (typ == 91 || typ == 98) bmpDialog = (Texture2D)Resources.Load("gui/dialog_cancel_yes");
		
		// The dialog is a quarter of the screen wide, keeps the texture's aspect ratio and is
		// centred. For a 1920×1080 screen and a 400×300 texture, rw is 480, rh 360, the rect
		// starts at (720, 360) and sfDialog is about 0.83.
		float rw = Screen.width / 4f;
		float rh = rw * (bmpDialog.height) / (bmpDialog.width);
		float rx = (Screen.width - rw) / 2;
		float ry = (Screen.height - rh) / 2;
		rectDialog = new Rect (rx, ry, rw, rh);
		sfDialog = bmpDialog.width / rw;
		
		// Offsets here and in Event_Dialog and Draw_Dialog are texture pixels, divided by sfDialog
		// to get screen pixels.
		rectTxtDialog = new Rect (rectDialog.x + 20 / sfDialog, rectDialog.y + 15 / sfDialog, 354 / sfDialog, 153 / sfDialog);
		
		Time.timeScale = 0f;
		dialog_an = true;
	}
	
	/// <summary>
	/// The hit areas here must match the label rects in Draw_Dialog.
	/// </summary>
	public virtual void Event_Dialog () {
		if (typDialog == 2) {
			if (utils.MausRect(new Rect (rectDialog.x + 120 / sfDialog, rectDialog.y + 182 / sfDialog, 153 / sfDialog, 49 / sfDialog))){
				dialog_an = false; if (gui_an == false) Time.timeScale = 1;
			}
		}
		if (typDialog == 91) {
			if (utils.MausRect(new Rect (rectDialog.x + 10 / sfDialog, rectDialog.y + 182 / sfDialog, 153 / sfDialog, 49 / sfDialog))){
				// Cancel keeps the game paused while the menu is open.
				dialog_an = false; retDialog = 0; if (gui_an == false) Time.timeScale = 1;
			}
			if (utils.MausRect(new Rect (rectDialog.x + 231 / sfDialog, rectDialog.y + 182 / sfDialog, 153 / sfDialog, 49 / sfDialog))){
				// OK always resumes time before charging the tow and starting the truck reset
				// coroutine.
				dialog_an = false; Time.timeScale = 1;
				game_script.Kosten_Abschleppen();
				StartCoroutine(truck_script.Reset_Truck_Save());
			}
		}
		if (typDialog == 98) {
			if (utils.MausRect(new Rect (rectDialog.x + 10 / sfDialog, rectDialog.y + 182 / sfDialog, 153 / sfDialog, 49 / sfDialog))){
				dialog_an = false; retDialog = 0; if (gui_an == false) Time.timeScale = 1;
			}
			if (utils.MausRect(new Rect (rectDialog.x + 231 / sfDialog, rectDialog.y + 182 / sfDialog, 153 / sfDialog, 49 / sfDialog))){
				dialog_an = false; Time.timeScale = 1;
				wirtschaft_script.Reset_Karriere();
			}
		}
		
	}
	
	public virtual void Draw_Dialog () {
		GUI.DrawTexture(rectDialog, bmpDialog);
		
		GUI.skin.label.font = fntGUI;
		GUI.skin.label.fontSize = (int)(20 / utils.sf);							
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		GUI.Label (rectTxtDialog, txtDialog);
		
		GUI.skin.label.fontSize = (int)(14 / utils.sf);							
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		if (typDialog == 91) {
			GUI.Label (new Rect(rectDialog.x + 10 / sfDialog, rectDialog.y + 182 / sfDialog, 153 / sfDialog, 49 / sfDialog), lang_script._LANG("lang_cancel"));
			GUI.Label (new Rect(rectDialog.x + 231 / sfDialog, rectDialog.y + 182 / sfDialog, 153 / sfDialog, 49 / sfDialog), lang_script._LANG("lang_ok"));
		}
		if (typDialog == 98) {
			GUI.Label (new Rect(rectDialog.x + 10 / sfDialog, rectDialog.y + 182 / sfDialog, 153 / sfDialog, 49 / sfDialog), lang_script._LANG("lang_cancel"));
			GUI.Label (new Rect(rectDialog.x + 231 / sfDialog, rectDialog.y + 182 / sfDialog, 153 / sfDialog, 49 / sfDialog), lang_script._LANG("lang_ok"));
		}
		if (typDialog == 2) GUI.Label (new Rect(rectDialog.x + 120 / sfDialog, rectDialog.y + 182 / sfDialog, 153 / sfDialog, 49 / sfDialog), lang_script._LANG("lang_ok"));
	}
	
}
