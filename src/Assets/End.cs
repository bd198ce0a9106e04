using System;
using UnityEngine;

public class End : MonoBehaviour {
	public String level_to_load = "MenuSelectionNiveau";

	public bool can_to_load = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Loading needs can_to_load as well as a Velo; a Reptile entering sets the flag.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag=="Reptile") {
			can_to_load = true;
		}
		if (can_to_load && other.gameObject.tag=="Velo") {
			Application.LoadLevel(level_to_load);
		}
	}
}
