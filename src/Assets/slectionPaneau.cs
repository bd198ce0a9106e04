/*
 * Toggles a sign between selected and not selected on each click. Selecting spawns a copy of the
 * highlight at the sign's x and y, keeping the highlight's own z, and deselecting destroys that
 * copy. OK reads the state through isSelect.
 */
using UnityEngine;

public class slectionPaneau : MonoBehaviour {
	
	public GameObject lumiere;

	bool select = false;
	Object lumiereClone;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public bool isSelect(){
		return select;
	}

	void OnMouseDown(){
		Debug.Log("on a selectionné le " + this.name);
		select = !select;
		if (select) {
			// The clone is kept so that the next click can destroy exactly this instance.
			lumiereClone = Instantiate (lumiere, new Vector3 (this.transform.position.x, this.transform.position.y, lumiere.transform.position.z), lumiere.transform.rotation);
		} else {
			Destroy(lumiereClone);
		}
	}
}
