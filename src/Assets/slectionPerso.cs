/*
 * Lets the player pick the boy or the girl by clicking objects tagged "Garcon" or "Fille". The
 * choice is stored in Globals.player_boy, and a shared highlight moves to y 9 or y -19 to match.
 * Start places the highlight from the stored choice.
 */
using UnityEngine;

public class slectionPerso : MonoBehaviour {
	public GameObject garcon;
	public GameObject fille;
	public GameObject lumiere;

	// Use this for initialization
	void Start () {
		if (Globals.player_boy) {
			lumiere.transform.position = new Vector3(lumiere.transform.position.x, 9, lumiere.transform.position.z);
		} else {
			lumiere.transform.position = new Vector3(lumiere.transform.position.x, -19, lumiere.transform.position.z);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown(){
		Debug.Log("on a selectionné un perso " + this.tag);
		// A click on an object with any other tag leaves the choice unchanged, but the highlight
		// is still placed again below.
		switch (this.tag) {
		case "Garcon":
			Globals.player_boy = true;
			break;
		case "Fille":
			Globals.player_boy = false;
			break;
		}

		// The same placement as in Start, so the highlight follows the stored choice after each
		// click.
		if (Globals.player_boy) {
			lumiere.transform.position = new Vector3(lumiere.transform.position.x, 9, lumiere.transform.position.z);
		} else {
			lumiere.transform.position = new Vector3(lumiere.transform.position.x, -19, lumiere.transform.position.z);
		}
	}
}
