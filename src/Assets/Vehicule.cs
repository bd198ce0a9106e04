/*
 * Moves a vehicle along a list of checkPoints. allerA turns the vehicle toward the next point and
 * sets a forward step. Update moves it until it is close, then either goes straight on ("Aller a")
 * or waits according to the checkpoint's tag before newCheckPoint chooses the next target. Without
 * loop, the vehicle stops for good after the last point.
 */
using UnityEngine;

public class Vehicule : MonoBehaviour {

	public checkPoint[] parcour;
	private int indexParcour = -1;

	private Vector3 ajout;
	private Vector3 cible;

	private float vitesse = 0.25f;

	private Animator anim;
	private bool avance = false;

	private float tempsAttente;

	public bool loop = false;

	private bool stop = false;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		indexParcour = -1;
		newCheckPoint ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!stop) {
			if (avance) { //va a un checkpoint
				
				// Translate works in local space, and ajout is forward times the starting
				// distance. The vehicle therefore covers that distance in about 1/0.25 = 4
				// seconds, whatever its length.
				Vector3 move = ajout * vitesse * Time.deltaTime;

				if (move.magnitude > 0) {
					transform.Translate (move);
				}

				Vector3 distance = transform.position-cible;
				// Arrival is tested per axis against vitesse (0.25). For checkpoints that are not
				// "Aller a", avance turns false, and the waiting branch takes over from the next
				// frame.
				if(Mathf.Abs(distance.x)<vitesse && Mathf.Abs(distance.y)<vitesse && Mathf.Abs(distance.z)<vitesse){
					avance = false;
					if(parcour[indexParcour].tag == "Aller a")
						newCheckPoint();
				}
			} else { //attend une méthode d'arret
				anim.SetBool("roule", false);
				//Priorite a droite
				if (parcour[indexParcour].tag=="Stop") {
					if(tempsAttente < 0){
						if(parcour[indexParcour].getNbCollision()<=1){
							newCheckPoint();
						}
					}else{
						tempsAttente -= Time.deltaTime;
					}
				}else if(parcour[indexParcour].tag=="Priorite"){
					if(parcour[indexParcour].getNbCollision()<=1){
						newCheckPoint();
					}
				}else if(parcour[indexParcour].tag=="Attendre temps"){
					if(tempsAttente < 0){
						newCheckPoint();
					}else{
						tempsAttente -= Time.deltaTime;
					}
				}else if(parcour[indexParcour].tag=="Attendre collision"){
					if(parcour[indexParcour].getCollisionVelo()){
						newCheckPoint();
					}
				}
			}
		}
	}

	void OnTriggerEnter(Collider other){
	}
	void OnTriggerExit(Collider other){
	}

	void newCheckPoint(){
		// && binds tighter than ||. With three points and no loop, index 2 fails 2 < 2, so the
		// vehicle stops. With loop, the modulo wraps index 2 back to 0.
		if (loop || indexParcour < parcour.Length-1 && !loop) { 
			anim.SetBool("roule", true);
			indexParcour = (indexParcour + 1) % (parcour.Length);
			allerA(parcour[indexParcour].transform.position);

			if (parcour [indexParcour].tag == "Aller a") {
			}else if(parcour [indexParcour].tag == "Stop") {
				tempsAttente = 2f; //stop oblige
			}else if(parcour [indexParcour].tag == "Priorite") {
			}else if(parcour [indexParcour].tag == "Attendre temps") {
				tempsAttente = parcour[indexParcour].tempsAttente;
			}else if(parcour[indexParcour].tag == "Attendre collision") {
			}

		} else {
			stop = true;
		}
	}

	void allerA(Vector3 vect){
		avance = true;
		cible = vect;
		transform.LookAt (cible);
		ajout = cible - transform.position;
		// Since -Vector3.back is forward, ajout becomes a local forward vector whose length is the
		// distance to the target.
		ajout = -Vector3.back*ajout.magnitude;
	}
}
