using UnityEngine;

public class selectionNiveau : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The object's name picks the scene; unlisted names leave the click with no effect.
	/// </summary>
	void OnMouseDown(){
		switch (this.name) {
		case "Niveau 1":
			Application.LoadLevel("Scene 1");
			break;
		case "Niveau 2":
			Application.LoadLevel("Scene 2");
			break;
		case "Niveau 3":
			Application.LoadLevel("Scene 3");
			break;
		case "Niveau 4":
			Application.LoadLevel("Scene 4");
			break;
		}
	}
}
