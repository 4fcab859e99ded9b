/*
 * Serializable record for one truck. It holds purchase state, distance, fuel, upgrade levels, the
 * saved position and map, maintenance counters, paint colour, sign texts and completed missions.
 */
using UnityEngine;

[System.Serializable]
public class c_truck_data {
	public string name;
	public int gekauft;
	public int fahr_meter;
	/// <summary>
	/// Refuelling in TankstellenScript keeps this at or below 100.
	/// </summary>
	public float tank;
	public int speed_min;

	public int motor_upgrade;
	public float max_speed;

	public int bremsen_upgrade;

	public int verbrauch_upgrade;

	public Vector3 save_pos;
	public Vector3 save_rot;
	public string save_map;

	public int km_wartung;
	public int km_oel;
	public int km_filter;

	public int km_reifen;
	public int km_lastclean;
	public Color lack_col;
	public string sign_door;
	public string sign_driver;
	public string sign_plate;
	public int erledigte_missionen;
}
