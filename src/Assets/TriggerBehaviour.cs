using UnityEngine;

public class TriggerBehaviour : MonoBehaviour {
	public GameObject vehicule;
	private Vehicule script;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Enables the Vehicule script when the Velo arrives; nothing happens if no vehicule is
	/// assigned.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Velo" && vehicule != null) {
			script = vehicule.GetComponent<Vehicule>();
			script.enabled = true;
		}
	}
}
