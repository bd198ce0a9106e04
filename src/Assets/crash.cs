using UnityEngine;

public class crash : MonoBehaviour {
	/// <summary>
	/// -10 means no reset is pending.
	/// </summary>
	private float attenteReset = -10f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (attenteReset != -10f) {
			attenteReset -= Time.deltaTime;
			if(attenteReset < 0f){
				Application.LoadLevel(Application.loadedLevelName);
			}
		}
	}

	/// <summary>
	/// Each Velo hit plays the sound and restarts a one-second countdown before the current scene
	/// reloads.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if(other.tag =="Velo"){
			GetComponent<AudioSource>().Play();
			attenteReset = 1f;
		}
	}
}
