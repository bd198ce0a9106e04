/*
 * Checks turns at a four-way crossing. Any collider entering or leaving sets iscollided. While
 * something is inside, the current lane taken from Globals records the exits allowed for that
 * entry lane. Once the trigger is empty, the lane the bike ends on is compared with those exits,
 * and a fault is added if it is not one of them.
 */
using System;
using UnityEngine;

public class IntersectionBehaviour : MonoBehaviour {
	public bool iscollided;
	private bool isactivated;
	private Int32[] roads;
	private Int32[] exit_roads;
	public Int32 nb_roads = 8; //car il y a 8 route d avance

	// Use this for initialization
	void Start () {
		this.iscollided = false;
		this.roads = new Int32[nb_roads];
		for (Int32 i = 0; i < nb_roads; i++) {
			this.roads [i] = i;
		}
	}
	
	// Update is called once per frame
	void Update () {
		this.ActivateIntersection ();
		this.DesactivateIntersection ();
	}

	/// <summary>
	/// Any collider counts here, not only the bike.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (!this.iscollided) {
			this.iscollided = !this.iscollided;
		}
	}

	void OnTriggerExit(Collider other) {
		if (this.iscollided) {
			this.iscollided = !this.iscollided;
		}
	}

	/// <summary>
	/// Only the even lanes 0, 2, 4 and 6 arm the check. Each one allows the three odd lanes other
	/// than its own partner; for example, from lane 0 the exits are 3, 5 and 7, but not 1.
	/// </summary>
	private void ActivateIntersection(){
		if (this.iscollided && !isactivated) {
			switch(Globals.currently_road)
			{
			case 0:
				exit_roads = new Int32[] {3,5,7};
				isactivated = true;
				break;
			case 2:
				exit_roads = new Int32[] {1,5,7};
				isactivated = true;
				break;
			case 4:
				exit_roads = new Int32[] {1,3,7};
				isactivated = true;
				break;
			case 6:
				exit_roads = new Int32[] {1,3,5};
				isactivated = true;
				break;
			}
		}
	}

	/// <summary>
	/// Example: the bike entered on lane 0 and leaves on lane 1. Since 1 is not in {3,5,7},
	/// nbFautes goes up by one. Leaving on no lane (-1) also counts as a fault. The do-while needs
	/// a non-empty exit_roads, which every case above provides.
	/// </summary>
	private void DesactivateIntersection(){
		if (!this.iscollided && isactivated && exit_roads != null) {
			bool r = false;
			Int32 i = 0;
			do {
				if (Globals.currently_road == exit_roads [i]) {
					r = true;
				}
				++i;
			} while (!r && i < exit_roads.Length);
			if (!r)
				Globals.nbFautes++;
			isactivated = false;
		}
	}
}
