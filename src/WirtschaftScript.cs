/*
 * Runs the career economy for a truck game. On Awake it loads routes, mission points and goods
 * from '#'-separated text assets under Resources, and ranks goods by payout. Init_Missionen then
 * gives each mission point on the selected map a list of needed goods, either rolled fresh or
 * restored from saved data, reprices goods, and starts Set_Action_Points, which spawns the
 * clickable icons in the scene. Truck state lives in TruckScript.truck_data, indexed 1 to 5, while
 * the price, power and trailer tables here are indexed by truck number minus one. Purchases go
 * through Career.finances, and Start_Mission hands a filled c_mission to GameScript.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

[System.Serializable]
public class WirtschaftScript : MonoBehaviour {

	/// <summary>
	/// Parallel per-truck tables: entry nr-1 belongs to truck nr, so truck 3 costs 150000 and pulls
	/// 2 trailers.
	/// </summary>
	public int[] truck_kw = new int[]{ 235, 310, 385, 453, 500 };
	public int[] truck_preis = new int[]{ 100000, 120000, 150000, 180000, 200000 };
	public int[] truck_trailer_count = new int[]{ 1, 2, 2, 3, 4 };
	public c_mission[] db_mission;
	public int anz_missionen;
	public c_strecke[] db_strecke;
	public c_ladung[] db_ladung;
	public c_mp[] db_mp;
	public c_gut[] db_gut;
	Texture2D bmpHG;
	Rect rectHG;
	Texture2D bmpHaken;
	public int menu_modus;
	int sel_truck = 1;
	/// <summary>
	/// Each slot holds an index into db_gut, not a trailer number; Start_Mission reads the first
	/// max_trailer slots.
	/// </summary>
	public int[] sel_trailer = new int[ 4 ];
	public int max_trailer = 1;
	int sel_map;
	TruckScript truck_script;
	GameScript game_script;
	LanguageScript lang_script;

	public virtual void Awake() {
		truck_script = (TruckScript)GetComponent( typeof(TruckScript) );
		game_script = (GameScript)GetComponent( typeof(GameScript) );
		lang_script = (LanguageScript)GetComponent( typeof(LanguageScript) );
		Init_DB_Strecken();
		Init_DB_MissionPunkte();
		Init_DB_Gueter();
	}

	public virtual void Start() {
		sel_truck = 1;
		sel_trailer = new int[ 4 ];
	}

	public virtual void Reset_Karriere() {
		Debug.Log( "*** Reset_Karriere()" );
		// Slots 1 to 5 are reset; truck_data is used 1-based throughout this class.
		for ( int i = 1; i <= 5; i++ ) {
			truck_script.truck_data[ i ].gekauft = 0;
			truck_script.truck_data[ i ].motor_upgrade = 0;
			truck_script.truck_data[ i ].bremsen_upgrade = 0;
			truck_script.truck_data[ i ].verbrauch_upgrade = 0;
            truck_script.truck_data[ i ].km_wartung = 0;
            truck_script.truck_data[ i ].km_oel = 0;
            truck_script.truck_data[ i ].km_filter = 0;
            truck_script.truck_data[ i ].km_reifen = 0;
			truck_script.truck_data[ i ].lack_col = Color.white;
			truck_script.truck_data[ i ].sign_door = "";
			truck_script.truck_data[ i ].sign_driver = "";
			truck_script.truck_data[ i ].sign_plate = "";
			truck_script.truck_data[ i ].erledigte_missionen = 0;
		}
		// Truck 1 stays owned so Select_Next_Truck always has a truck to land on.
		truck_script.truck_data[ 1 ].gekauft = 1;
		Career.Reset();
        PlayerPrefs.SetInt("tutorial", 0);
		sel_truck = 1;
		game_script.menuTutorial.SetVisible( true );
	}

	public virtual IEnumerator Init_Missionen( bool load_data ) {
		Debug.Log( "Init_Missionen()" );
		// A fresh career rolls new demand for every mission point of the current map and caches
		// one icon per needed good.
		if ( !load_data ) {
			for ( int i = 0; i < db_mp.Length; i++ ) {
				if ( db_mp[ i ].map == game_script.ALL_MAP[ sel_map ] ) {
					int rank = db_mp[ i ].rank;
					db_mp[ i ].benoetigt = Get_Benoetigte_Gueter( rank );
					db_mp[ i ].benoetigt_icon = new Texture2D[ db_mp[ i ].benoetigt.Length ];
					for ( int j = 0; j < db_mp[ i ].benoetigt.Length; j++ )
						db_mp[ i ].benoetigt_icon[ j ] = (Texture2D)Resources.Load( "gui/gueter/" + Get_Trailer_Name( db_mp[ i ].benoetigt[ j ] ) );
				}
			}
		}
		if ( load_data ) {
			for ( int i = 0; i < db_mp.Length; i++ ) {
				if ( db_mp[ i ].map == game_script.ALL_MAP[ sel_map ] ) {
					for ( int j = 0; j < game_script.load_db_mp.Length; j++ ) {
						// Saved entries are matched by map and place; if none matches, the point
						// keeps whatever list it already had.
						if ( game_script.load_db_mp[ j ].map == db_mp[ i ].map && game_script.load_db_mp[ j ].ort == db_mp[ i ].ort ) {
							db_mp[ i ].benoetigt = new string[ game_script.load_db_mp[ j ].benoetigt.Length ];
							for ( int k = 0; k < game_script.load_db_mp[ j ].benoetigt.Length ; k++ )
								db_mp[ i ].benoetigt[ k ] = game_script.load_db_mp[ j ].benoetigt[ k ];
						}
					}
					db_mp[ i ].benoetigt_icon = new Texture2D[ db_mp[ i ].benoetigt.Length ];
					for ( int j = 0; j < db_mp[ i ].benoetigt.Length; j++ )
						db_mp[ i ].benoetigt_icon[ j ] = (Texture2D)Resources.Load( "gui/gueter/" + Get_Trailer_Name( db_mp[ i ].benoetigt[ j ] ) );
				}
			}
		}
		// Waiting one frame before repricing and respawning lets the caller's frame finish first.
		yield return null;
		Setze_Neue_Preise_Gueter();
		Set_Max_Trailer();
		StartCoroutine( Set_Action_Points() );
	}

	public virtual string[] Get_Benoetigte_Gueter( object siteRank ) {
		string[] list = new string[ db_gut.Length ];
		for ( int i = 0; i < db_gut.Length; i++ ) {
			int n = i;
			// A good whose rank differs from the site rank gets at most two random redraws, so a
			// mismatched good can still end up in the list.
			if ( !db_gut[ n ].rank.Equals( siteRank ) )
				n = UnityEngine.Random.Range( 0, db_gut.Length );
			if ( !db_gut[ n ].rank.Equals( siteRank ) )
				n = UnityEngine.Random.Range( 0, db_gut.Length );
			list[ i ] = db_gut[ n ].id;
		}
		// Forty-nine random swaps shuffle the list; then 1 to 4 entries are kept, since
		// Random.Range on ints excludes the upper bound.
		for ( int i = 1; i < 50; i++ ) {
			int ran1 = UnityEngine.Random.Range( 0, list.Length );
			int ran2 = UnityEngine.Random.Range( 0, list.Length );
			string tmp = list[ ran1 ];
			list[ ran1 ] = list[ ran2 ];
			list[ ran2 ] = tmp;
		}
		int new_length = UnityEngine.Random.Range( 1, 5 );
		string[] res = new string[ new_length ];
		for ( int i = 0; i < res.Length; i++ )
			res[ i ] = list[ i ];
		return res;
	}

	/// <summary>
	/// sel_truck is 1-based, so truck 1 reads truck_trailer_count[0] = 1 trailer.
	/// </summary>
	public virtual void Set_Max_Trailer() { max_trailer = truck_trailer_count[ sel_truck - 1 ]; }

	public virtual int Get_Trailer_Nr( string id ) {
		for ( int i = 0; i < db_gut.Length; i++ )
			if ( db_gut[ i ].id == id )
				return db_gut[ i ].trailer_nr;
		Debug.LogError( "ERROR: No goods number in database for id: " + id );
		// An unknown id yields 0, which Get_Trailer_Name turns into "trailer0".
		return 0;
	}

	public virtual string Get_Trailer_Name( string id ) {
		int trailerNr = Get_Trailer_Nr( id );
		return "trailer" + trailerNr;
	}

	/// <summary>
	/// Matches on the icon texture's name, which Init_DB_Gueter loads as "trailer" plus the trailer
	/// number; returns null when nothing matches.
	/// </summary>
	public virtual c_gut GetGoodsInfo( string trailerName ) {
		for ( int i = 0; i < db_gut.Length; i++ )
			if ( db_gut[ i ].icon.name == trailerName )
				return db_gut[ i ];
		return null;
	}

	public virtual int GetSelectedTruckIndex() { return sel_truck; }
	public virtual void SetSelectedTruck(int truckNumber) { sel_truck = truckNumber; }

	public virtual int Get_Benoetigt_Nr( string was ) {
		for ( int i = 0; i < db_gut.Length; i++ )
			if ( db_gut[ i ].id == was )
				return i;
		// Falling back to 0 makes an unknown id read the first good's data.
		return 0;
	}

	public virtual void Setze_Neue_Preise_Gueter() {
		for ( int i = 0; i < db_gut.Length; i++ ) {
			int fix_ertrag = db_gut[ i ].fix_ertrag;
			// The payout is drawn between 70% and 100% of the fixed value, e.g. fix_ertrag 1000
			// gives 700 to 1000, then is cut to tens by Abrunden.
			float schwindel = fix_ertrag * 30.0f / 100.0f;
			float neu = UnityEngine.Random.Range( fix_ertrag - schwindel, fix_ertrag );
			db_gut[ i ].ertrag = (int)Abrunden( (int)neu );
		}
	}

	/// <summary>
	/// Integer division truncates before Round, so 857 becomes 85 and then 850; the result always
	/// drops to a multiple of ten.
	/// </summary>
	public virtual float Abrunden( int was ) { return Mathf.Round( (float)( was / 10 ) ) * 10.0f; }

	public virtual IEnumerator Set_Action_Points() {
		UnityEngine.Object prefab_ap = Resources.Load( "3d/action_point/prefab_action_icons" );
		GameObject mi = GameObject.Find( "LEVEL/MISSION" );
		// Action points from earlier runs are found by their "ap_" name prefix and destroyed.
		foreach ( Transform child in mi.transform ) {
			if ( child.name.Substring( 0, 3 ) == "ap_" ) {
				UnityEngine.Object.Destroy( child.gameObject );
			}
		}
		// Destroy takes effect at frame end; yielding here means the Find calls below will not hit
		// old points that share the new names.
		yield return null;
		for ( int i = 0; i < db_mp.Length; i++ ) {
			if ( db_mp[ i ].map == game_script.ALL_MAP[ sel_map ] ) {
				GameObject pos = GameObject.Find ( "MISSION/" + db_mp[ i ].id );
				// Mission points that have no marker object in the scene are skipped.
				if ( pos == null ) continue;
				GameObject ap_neu = (GameObject)UnityEngine.Object.Instantiate( prefab_ap, pos.transform.position, pos.transform.rotation );
				ap_neu.name = "ap_" + db_mp[ i ].id;
				ap_neu.transform.parent = mi.transform;
				ap_neu.transform.Translate( 0, 0, 0 );
				// The prefab has five icon slots; slots beyond the number of needed goods are
				// hidden.
				for ( int j = 1; j <= 5; j++ ) { // set icons
					GameObject obj = GameObject.Find( ap_neu.name + "/icon_" + j );
					ActionPointScript sc = (ActionPointScript)obj.GetComponent( typeof(ActionPointScript) );
					if ( j <= db_mp[ i ].benoetigt.Length ) {
						sc.icon_trailer_info = Get_Trailer_Name( db_mp[ i ].benoetigt[ j - 1 ] );
						string iconPath = "gui/gueter/" + Get_Trailer_Name( db_mp[ i ].benoetigt[ j - 1 ] );
						Texture2D tex = (Texture2D)Resources.Load( iconPath );
						if ( tex == null )
							Debug.LogError( "ERROR: " + iconPath + " does not exist!" );
						obj.renderer.material.mainTexture = tex;
						obj.renderer.enabled = true;
						int gi = Get_Benoetigt_Nr( db_mp[ i ].benoetigt[ j - 1 ] );
						// The credit shown is the current randomized payout, so it must run after
						// Setze_Neue_Preise_Gueter.
						sc.gutschrift = db_gut[ gi ].ertrag;
						GameObject kreis = GameObject.Find( ap_neu.name + "/kreis" );
						// The ring is dropped to the marker's height while keeping its own x and
						// z.
						float newY = pos.transform.position.y;
						Vector3 kPos = kreis.transform.position;
						kPos.y = newY;
						kreis.transform.position = kPos;
					} else
						obj.renderer.enabled = false;
				}
			}
		}
	}

	public virtual void Start_Mission() {
		Debug.Log( "Start_Mission()" );
		// Unowned trucks cannot start a mission; the call just logs and returns.
		if ( truck_script.truck_data[ sel_truck ].gekauft == 0 ) {
			Debug.Log( "Truck " + sel_truck + " nicht gekauft!" );
			return;
		}
		game_script.akt_mission = new c_mission();
		game_script.akt_mission.trailer = new int[ max_trailer ];
		for ( int i = 0; i < max_trailer; i++ )
			game_script.akt_mission.trailer[ i ] = db_gut[ sel_trailer[ i ] ].trailer_nr;
		game_script.akt_mission.map = game_script.ALL_MAP[ sel_map ];
		game_script.akt_mission.gesamt_schaden = 0;
		game_script.akt_mission.gesamt_abschleppen = 0;
		game_script.akt_mission.gesamt_gefahren = 0;
		game_script.akt_mission.gesamt_gueter = 0;
		game_script.akt_mission.gesamt_sprit = 0;
		game_script.akt_mission.truck = sel_truck;
		StartCoroutine( game_script.Init_Mission() );
	}

	public virtual void Kauf_Truck( int nr ) {
		Debug.Log( "Kauf_Truck() " + nr );
		if ( truck_script.truck_data[ nr ].gekauft == 1 ) {
			Debug.Log( "Bereits gekauft!" );
			return;
		}
		// The price uses nr-1, so buying truck 5 needs a balance of at least 200000.
		if ( Career.finances.balance < truck_preis[ nr - 1 ] ) {
			Debug.Log( "Nicht genuegend Geld fuer Truckkauf!" );
			return;
		}
        truck_script.truck_data[nr].name = utils.GetTruckName(nr);
        truck_script.truck_data[nr].motor_upgrade = 0;
        truck_script.truck_data[nr].bremsen_upgrade = 0;
        truck_script.truck_data[nr].verbrauch_upgrade = 0;
        truck_script.truck_data[nr].km_wartung = 0;
        truck_script.truck_data[nr].km_oel = 0;
        truck_script.truck_data[nr].km_filter = 0;
        truck_script.truck_data[nr].km_reifen = 0;
        truck_script.truck_data[nr].lack_col = Color.white;
        truck_script.truck_data[nr].sign_door = "";
        truck_script.truck_data[nr].sign_driver = "";
        truck_script.truck_data[nr].sign_plate = "";
        truck_script.truck_data[nr].erledigte_missionen = 0;
        // The balance is debited before the truck is flagged as owned.
        Career.finances.Adjust(-truck_preis[nr - 1], Career.Finance.Category.TruckPurchase);
		truck_script.truck_data[ nr ].gekauft = 1;
    }

	public virtual void Init_DB_Strecken() {
		Debug.Log( "Init_DB_Ladungen() ..." );
		TextAsset dbAsset = (TextAsset)Resources.Load("_datenbank/db_routes");
		// Line breaks are removed first, so a record may span lines; '#' ends a record and ';'
		// separates fields.
		string dbText = dbAsset.text.Replace( "\n", "" );
		dbText = dbText.Replace( "\r", "" );
		string[] dbArray = dbText.Split( "#"[ 0 ] );
		// The array has one slot fewer than the pieces; fragments under three characters, such as
		// the empty piece after a final '#', are skipped.
		db_strecke = new c_strecke[ dbArray.Length - 1 ];
		for ( int i = 0; i < dbArray.Length; i++ ) {
			if ( dbArray[ i ].Length < 3 )
				continue;
			string[] parts = dbArray[ i ].Split( ";"[ 0 ] );
			db_strecke[ i ] = new c_strecke();
			db_strecke[ i ].start = parts[ 0 ];
			db_strecke[ i ].ziel = parts[ 1 ];
			// Fields are start, destination and distance.
			db_strecke[ i ].entf = UnityBuiltins.parseFloat( parts[ 2 ] );
		}
	}

	public virtual void Init_DB_Ladungen() {
		Debug.Log( "Init_DB_Ladungen() ..." );
		TextAsset dbAsset = (TextAsset)Resources.Load("_datenbank/db_freight");
		string dbText = dbAsset.text.Replace( "\n", "" );
		dbText = dbText.Replace( "\r", "" );
		string[] dbArray = dbText.Split( "#"[ 0 ] );
		db_ladung = new c_ladung[ dbArray.Length - 1 ];
		for ( int i = 0; i < dbArray.Length; i++ ) {
			if ( dbArray[ i ].Length < 3 )
				continue;
			string[] parts = dbArray[ i ].Split( ";"[ 0 ] );
			db_ladung[ i ] = new c_ladung();
			// The cargo name goes through the language script for localization; the other fields
			// are logo, cost per km and trailer number.
			db_ladung[ i ].ladung = lang_script._LANG( parts[ 0 ] );
			db_ladung[ i ].logo = parts[ 1 ];
			db_ladung[ i ].kosten_pro_km = UnityBuiltins.parseFloat( parts[ 2 ] );
			db_ladung[ i ].trailer = UnityBuiltins.parseInt( parts[ 3 ] );
		}
	}

	public virtual void Init_DB_MissionPunkte() {
		Debug.Log( "Init_DB_MissionPunkte() ..." );
		TextAsset dbAsset = (TextAsset)Resources.Load("_datenbank/db_mp");
		string dbText = dbAsset.text.Replace( "\n", "" );
		dbText = dbText.Replace( "\r", "" );
		string[] dbArray = dbText.Split( "#"[ 0 ] );
		db_mp = new c_mp[ dbArray.Length - 1 ];
		for ( int i = 0; i < dbArray.Length; i++ ) {
			if ( dbArray[ i ].Length < 3 )
				continue;
			string[] parts = dbArray[ i ].Split( ";"[ 0 ] );
			db_mp[ i ] = new c_mp();
			db_mp[ i ].id = parts[ 0 ];
			db_mp[ i ].map = parts[ 1 ];
			db_mp[ i ].ort = parts[ 2 ];
			// Fields are id, map, place, rank, and x and z of the position; y is fixed at 0.
			db_mp[ i ].rank = UnityBuiltins.parseInt( parts[ 3 ] );
			db_mp[ i ].pos.x = UnityBuiltins.parseFloat( parts[ 4 ] );
			db_mp[ i ].pos.y = 0;
			db_mp[ i ].pos.z = UnityBuiltins.parseFloat( parts[ 5 ] );
		}
	}

	public virtual void Init_DB_Gueter() {
		Debug.Log( "Init_DB_Gueter() ..." );
		int max_ertrag = 0;
		int min_ertrag = 99999999;
		TextAsset dbAsset = (TextAsset)Resources.Load("_datenbank/db_goods");
		string dbText = dbAsset.text.Replace( "\n", "" );
		dbText = dbText.Replace( "\r", "" );
		string[] dbArray = dbText.Split( "#"[ 0 ] );
		db_gut = new c_gut[ dbArray.Length - 1 ];
		for ( int i = 0; i < dbArray.Length; i++ ) {
			if ( dbArray[ i ].Length < 3 )
				continue;
			string[] parts = dbArray[ i ].Split( ";"[ 0 ] );
			db_gut[ i ] = new c_gut();
			db_gut[ i ].id = parts[ 0 ];
			db_gut[ i ].trailer_nr = UnityBuiltins.parseInt( parts[ 1 ] );
			// Both textures are derived from the trailer number rather than read from the file.
			db_gut[ i ].icon = (Texture2D)Resources.Load( "gui/gueter/" + "trailer" + db_gut[ i ].trailer_nr );
			db_gut[ i ].bmp = (Texture2D)Resources.Load( "gui/gueter/" + "bmp_" + db_gut[ i ].trailer_nr );
			db_gut[ i ].ertrag = UnityBuiltins.parseInt( parts[ 2 ] );
			// fix_ertrag keeps the file value as the base for repricing, while ertrag is
			// overwritten later.
			db_gut[ i ].fix_ertrag = UnityBuiltins.parseInt( parts[ 2 ] );
			if ( db_gut[ i ].fix_ertrag < min_ertrag)
				min_ertrag = db_gut[ i ].fix_ertrag;
			if ( db_gut[ i ].fix_ertrag > max_ertrag )
				max_ertrag = db_gut[ i ].fix_ertrag;
		}
		// Ranks split the payout range into thirds, e.g. min 1000 and max 4000 give rank 0 below
		// 2000, rank 1 below 3000 and rank 2 otherwise.
		int diff = max_ertrag - min_ertrag;
		int diff1 = diff / 3;
		for ( int i = 0; i < db_gut.Length; i++ ) {
			if ( db_gut[ i ].fix_ertrag < min_ertrag + diff1 )
				db_gut[ i ].rank = 0;
			else if ( db_gut[ i ].fix_ertrag < min_ertrag + diff1 + diff1 )
				db_gut[ i ].rank = 1;
			else
				db_gut[ i ].rank = 2;
		}
	}

	/// <summary>
	/// Steps by richtung with wraparound between 1 and 5 until an owned truck is found, e.g. from 5
	/// with +1 it tries 1.
	/// </summary>
	public virtual void Select_Next_Truck( int richtung ) {
		int akt = sel_truck;
		bool gefunden = false;
		while ( gefunden == false ) {
			akt += richtung;
			if ( akt > 5 ) akt = 1;
			if ( akt < 1 ) akt = 5;
			if ( truck_script.truck_data[ akt ].gekauft == 1 ) gefunden = true;
		}
		sel_truck = akt;
	}

	public virtual string Get_MP_from_Name( string was ) {
		for ( int i = 0; i < db_mp.Length; i++ )
			if ( db_mp[ i ].ort == was )
				return db_mp[ i ].id;
		// An empty string signals that no mission point has that place name.
		return "";
	}

    public virtual void Main() {}

}
