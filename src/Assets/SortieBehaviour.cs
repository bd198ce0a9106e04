/*
 * Works like IntersectionBehaviour, but for a road piece with an exit. Any collider sets
 * iscollided, a known entry lane records the exits allowed, and once the trigger is empty a lane
 * outside that set adds a fault.
 */
using System;
using UnityEngine;

public class SortieBehaviour : MonoBehaviour {
	public bool iscollided;
	private bool isactivated;
	private Int32[] exit_roads;
	
	// Use this for initialization
	void Start () {
		this.iscollided = false;
	}
	
	// Update is called once per frame
	void Update () {
		this.ActivateSortie ();
		this.DesactivateSortie ();
	}
	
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
	
	private void ActivateSortie(){
		if (this.iscollided && !isactivated) {
			// Lane 2 is not a case here, so entering on it arms nothing and no fault can follow.
			// From lane 0, both 5 and 7 are accepted.
			switch(Globals.currently_road)
			{
			case 0:
				exit_roads = new Int32[] {5,7};
				isactivated = true;
				break;
			case 4:
				exit_roads = new Int32[] {1,7};
				isactivated = true;
				break;
			case 6:
				exit_roads = new Int32[] {1,5};
				isactivated = true;
				break;
			default:
				break;
			}
		}
	}
	
	private void DesactivateSortie(){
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
