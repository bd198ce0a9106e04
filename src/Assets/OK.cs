/*
 * When clicked, checks a sign quiz. The answer passes only if every object in the correct list is
 * selected and none in the wrong list is. A pass loads "MenuScore"; a fail shows the message and
 * restart objects.
 */
using UnityEngine;

public class OK : MonoBehaviour {
	public slectionPaneau[] bonneReponce;
	public slectionPaneau[] mauvaiseReponce;
	public GameObject text;
	public GameObject recommencer;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseDown(){
		bool ok = true;
		// If both arrays are empty, ok stays true and the answer passes.
		for (int i=0; i<bonneReponce.Length; i++) {
			if(!bonneReponce[i].isSelect()){
				ok = false;
			}
		}
		for (int i=0; i<mauvaiseReponce.Length; i++) {
			if(mauvaiseReponce[i].isSelect()){
				ok = false;
			}
		}

		if (ok) {
			text.SetActive(false);
			recommencer.SetActive(false);
			Application.LoadLevel("MenuScore");
		} else {
			text.SetActive(true);
			recommencer.SetActive(true);
		}

	}
}
