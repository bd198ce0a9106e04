/*
 * Marks one lane trigger of a road piece, numbered by num_road. Start computes the lane's travel
 * direction from the parent's yaw. Trigger events from the bike and a per-frame update while the
 * bike is inside keep Globals' lane, previous lane, on_road, bitten_road and road type in step,
 * which Globals and the crossing checks then read.
 */
using System;
using UnityEngine;

public class RoadBehaviour : MonoBehaviour {
	public Int32 num_road = -1;
	public Vector3 direction = new Vector3(0.0f,0.0f,0.0f);
	public bool iscollided;
	public float dir;

	GameObject my_parent;
	Vector3 my_rotate;

	// Use this for initialization
	void Start () {
		iscollided = false;
		my_parent = this.transform.parent.gameObject;
		// Parents tagged "Virage" skip this, so their lanes keep dir at its default of 0.
		if (!my_parent.tag.Equals ("Virage")) {
			my_rotate = my_parent.transform.rotation.eulerAngles;
			// Each lane adds its own offset to the parent's yaw. For example, with the parent at
			// 90°, lane 1 gives (90+180)%360 = 270 and lane 2 gives (90+270)%360 = 0.
			switch (this.num_road) {
			case 0:
				dir = (my_rotate.y) % 360;

				break;
			case 1:
				dir = (my_rotate.y + 180) % 360;
				break;
			case 2:
				dir = (my_rotate.y + 270) % 360;
				break;
			case 3:
				dir = (my_rotate.y + 90) % 360;
				break;
			case 4:
				dir = (my_rotate.y + 180) % 360;
				break;
			case 5:
				dir = (my_rotate.y) % 360;
				break;
			case 6:
				dir = (my_rotate.y + 90) % 360;
				break;
			case 7:
				dir = (my_rotate.y + 270) % 360;
				break;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (this.iscollided) {
			this.updateRoad (this.num_road);
		}
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Velo" && !this.iscollided) {
			this.iscollided = !this.iscollided;
			this.enterRoad (this.num_road);
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.gameObject.tag == "Velo" && this.iscollided) {
			this.iscollided = !this.iscollided;
			this.exitRoad (this.num_road);
		}
	}

	/// <summary>
	/// Entering a different lane while already on a road marks straddling, without switching lanes.
	/// Only when off the road does this lane become current.
	/// </summary>
	private void enterRoad(Int32 road){
		if (Globals.currently_road != road) {
			if (!Globals.on_road) {
				Globals.before_road = Globals.currently_road;
				Globals.currently_road = road;
				this.changedRoad ();
				Globals.on_road = true;
			} else {
				Globals.bitten_road = true;
			}
		}
	}

	/// <summary>
	/// Runs every frame while the bike is inside. If the bike has just left its current lane while
	/// still touching this one, this lane takes over and straddling clears; otherwise, being inside
	/// a lane that is not current keeps bitten_road set.
	/// </summary>
	private void updateRoad(Int32 road){
		if (!Globals.on_road) {
			Globals.before_road = Globals.currently_road;
			Globals.currently_road = road;
			this.changedRoad ();
			Globals.on_road = true;
			Globals.bitten_road = false;
		} else {
			Globals.changed_road = false;
		}
		if (Globals.currently_road != road) {
			Globals.bitten_road = true;
		}
	}

	/// <summary>
	/// Leaving the current lane puts the bike off the road (-1). Leaving a different lane ends the
	/// straddle.
	/// </summary>
	private void exitRoad(Int32 road){
		if (Globals.currently_road == road) {
			if(Globals.on_road) {
				Globals.before_road = Globals.currently_road;
				Globals.currently_road = -1;
				Globals.on_road = false;
			}
		} else {
			Globals.bitten_road = false;
		}
	}

	/// <summary>
	/// type_road always takes the parent's name. direction_road changes only when the lane index
	/// differs from the previous one, and changed_road becomes true only when the parent is also
	/// Globals.parent_road.
	/// </summary>
	private void changedRoad(){
		Globals.type_road = this.my_parent.name;
		if (this.my_parent.Equals (Globals.parent_road)) {
			if(Globals.currently_road != Globals.before_road){
				Globals.changed_road = true;
				Globals.type_road = this.my_parent.name;
				Globals.direction_road = this.dir;
			}else{
				Globals.changed_road = false;
			}
		} else {
			if(Globals.currently_road != Globals.before_road){
				Globals.changed_road = false;
				Globals.type_road = this.my_parent.name;
				Globals.direction_road = this.dir;
			}else{
				Globals.changed_road = false;
			}
		}
	}

}
