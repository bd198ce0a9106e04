/*
 * Counts the Velo and Vehicule colliders inside this trigger and notes whether the bike is one of
 * them. Vehicule reads these values to decide when to leave a "Stop", "Priorite" or "Attendre
 * collision" point, and reads tempsAttente for "Attendre temps".
 */
using UnityEngine;

public class checkPoint : MonoBehaviour {

	private int nbCollision;

	private bool collisionVelo = false;
	public float tempsAttente = 1f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider other){
		if(other.tag == "Velo" || other.tag=="Vehicule"){
			nbCollision++;
		}
		if(other.tag == "Velo"){
			collisionVelo = true;
		}
	}
	void OnTriggerExit(Collider other){
		if(other.tag == "Velo" || other.tag=="Vehicule"){
			nbCollision--;
		}
		if(other.tag == "Velo"){
			collisionVelo = false;
		}
	}

	/// <summary>
	/// A vehicle waiting inside counts itself here, so Vehicule treats a value of 1 or less as
	/// clear.
	/// </summary>
	public int getNbCollision(){
		return nbCollision;
	}
	
	public bool getCollisionVelo(){
		return collisionVelo;
	}
}
