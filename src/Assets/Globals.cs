/*
 * Holds the static state that road triggers, the HUD and the score screen share: the current and
 * previous lane, the road type and direction, the on-road and straddling flags, the scores and the
 * player's character. A single instance's Update works out each frame whether the rider is off the
 * road, straddling lanes or riding the wrong way. Each of these checks adds faults, and the
 * combined result sets mood, which the HUD uses to pick the avatar.
 */
using System;
using UnityEngine;

public class Globals : MonoBehaviour {
	public static GameObject parent_road;
	/// <summary>
	/// A value of -1 means the bike is on no lane. RoadBehaviour stores lane indices 0 to 7 here.
	/// </summary>
	public static int currently_road = -1;
	public static int before_road = -1;

	public static float direction_road;

	public static String type_road = "none";

	public static bool bitten_road;
	public static bool changed_road;
	public static bool on_road;

	public static bool mood = true;

	public static float score;
	public static float scoreRoute;
	public static float nbFautes;

	public static bool grimace;

	public static bool deja_contre_sens;

	public static bool player_boy;
	
	// Use this for initialization
	void Start () {
		velo = GameObject.FindGameObjectWithTag("Velo");
		nbFautes = -1; //pour nulle pas comptiblibiliter du route au premier qyu tombe dessu
	}
	
	// Update is called once per frame
	void Update () {
		// The && operator short-circuits. While timeOffRoad returns true, timeBittenRoad and
		// contreSens are not called that frame, so their timers neither advance nor reset until
		// the bike is back on the road.
		if (!timeOffRoad() && !timeBittenRoad() && !contreSens()){
			mood = true;
		}else{
			mood = false;
		}
	}

	bool start_time = false;
	float step_time = 1.0f;
	float delta_time = 0.0f;
	float countdown = 0.0f;
	// Mordage sur route
	bool timeBittenRoad(){
		bool btr = false;
		// This check is skipped on roads named as a straight with an exit or as an intersection.
		// Faults accrue once per full second: 2.5 s of straddling passes the strict > test twice,
		// giving two faults and leaving 0.5 s carried over.
		if (bitten_road && !type_road.Equals("Route - Ligne droite avec sortie") && !type_road.Equals("Route - Intersection")) {
			if(!start_time){
				start_time = true;
			}
			delta_time += Time.deltaTime;
			if (delta_time > step_time) {
				delta_time -= step_time;
				countdown += step_time;
				nbFautes++;
			}
			btr = true;
		} else {
			countdown = 0;
			delta_time = 0;
			start_time = false;
		}
		return btr;
	}

	bool start_time_or = false;
	float step_time_or = 1.0f;
	float delta_time_or = 0.0f;
	float countdown_or = 0.0f;
	// Hors route
	bool timeOffRoad(){
		bool r = false;
		// The same per-second timing as timeBittenRoad, but it is driven by on_road being false.
		if (!on_road && !type_road.Equals("Route - Ligne droite avec sortie") && !type_road.Equals("Route - Intersection")) {
			if(!start_time_or){
				start_time_or = true;
			}
			delta_time_or += Time.deltaTime;
			if (delta_time_or > step_time_or) {
				delta_time_or -= step_time_or;
				countdown_or += step_time_or;
				nbFautes++;
			}
			r = true;
		} else {
			countdown_or = 0;
			delta_time_or = 0;
			start_time_or = false;
		}
		return r;
	}

	GameObject velo;
	// Contre sens
	bool contreSens(){
		bool css = false;
		if (velo == null) {
			velo = GameObject.FindGameObjectWithTag ("Velo");
		}
		unsafe{
			// Takes the heading field cap through a pointer returned by the Reseau component on
			// the Velo object. That is why this block is unsafe.
			Reseau.ETAT_VELO* valeurs = velo.GetComponent<Reseau>().Valeurs ();
			
			if (!type_road.Equals ("Route - Virage") && !type_road.Equals("Route - Rond Point")) {
				// The difference in heading is not wrapped. With cap 10 and road 190, t is 180,
				// which counts as riding the wrong way. With cap 350 and road 10, t is 340, which
				// does not. One fault is counted per stretch of wrong-way riding, and
				// deja_contre_sens re-arms once the heading is acceptable again.
				float t = Mathf.Abs (valeurs->cap - direction_road);
				if (t >= 90 && t <= 270) {
					if(!deja_contre_sens){
						nbFautes++;
						deja_contre_sens = true;
					}
					css = true;
				}else{
					deja_contre_sens = false;
				}
			}
		}
		return css;
	}
}
