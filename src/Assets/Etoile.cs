using UnityEngine;

public class Etoile : MonoBehaviour {
	public static int nbEtoilePrise;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Destroy takes effect at the end of the frame, so the score and sound below still run.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Velo") {
			Destroy(this.gameObject);
			Globals.score++;
			other.audio.Play();
		}
	}
}
