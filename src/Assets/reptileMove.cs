/*
 * Moves a character through waypoints on the ground plane and drops a star at each waypoint it
 * reaches. When souciVelo is set, it moves only once the bike is nearer than 6 units and stops
 * when the bike is farther than 8. Without loop, it stops after the last waypoint.
 */
using UnityEngine;

public class reptileMove : MonoBehaviour {

	public GameObject[] parcour;
	private int indexParcour;

	private Vector3 ajout;
	private Vector3 cible;

	public float vitesseParcour = 1f;
	private float vitesse ;

	private float longueurParcour;

	public bool souciVelo = true;

	private Animator anim;
	private bool avance = false;

	public GameObject etoile;

	private bool stop;

	public bool loop = true;

	private GameObject velo;

	// Use this for initialization
	void Start () {
		velo = GameObject.FindGameObjectWithTag ("Velo");

		anim = GetComponent<Animator>();
		indexParcour = -1;
		newTrajectoir ();
		anim.SetBool ("cours", true);
	}
	
	// Update is called once per frame
	void Update () {
			if (avance || !souciVelo) {
				if (parcour.Length > 0 && !stop) {
					
					Vector3 moveLocal = ajout * vitesse * Time.deltaTime;
					// longueurParcour is the distance left to the current waypoint. Since vitesse
					// is vitesseParcour divided by the distance, each frame advances
					// vitesseParcour × deltaTime units. For example, a waypoint 4 units away at
					// speed 1 takes about 4 s.
					longueurParcour -= moveLocal.z;
					
					if (longueurParcour < 0) {
						// On overshoot, it steps forward by the remaining straight-line distance,
						// drops a star, and then targets the next waypoint.
						transform.Translate (-Vector3.back * (cible - transform.position).magnitude);
						cacaEtoile();
						newTrajectoir ();
					} else {
						if (moveLocal.magnitude > 0) {
							transform.Translate (moveLocal);
						}
					}

					if (velo == null) {
						velo = GameObject.FindGameObjectWithTag ("Velo");
					}
					if(Vector3.Distance(transform.position, velo.transform.position) > 8f){
						anim.SetBool("cours", false);
						avance = false;
					}

				}
			}
			if (velo == null) {
				velo = GameObject.FindGameObjectWithTag ("Velo");
			}
			// Starting below 6 and stopping above 8 leaves a gap between the two distances, so the
			// character does not flicker between running and stopping.
			if(!avance && souciVelo && Vector3.Distance(transform.position, velo.transform.position)<6f){
				anim.SetBool("cours", true);
				avance = true;
			}
	}

	void cacaEtoile(){
		Instantiate (etoile ,transform.position+ new Vector3(0, 0.15f, -0.15f),transform.rotation*etoile.transform.rotation);
	}

	void newTrajectoir(){
		if (parcour.Length > 0) {
			int tmpIndex = indexParcour;
			indexParcour = (indexParcour + 1) % (parcour.Length);
			// Without loop, the wrap back to index 0 is caught because the old index is then
			// greater than or equal to the new one. For example, with three waypoints, going from
			// 2 to 0 stops the character. The first call goes from -1 to 0 and passes.
			if(tmpIndex>=indexParcour && !loop){
				stop = true;
				anim.SetBool("cours", false);
			}else{
				cible = new Vector3 (parcour [indexParcour].transform.position.x,0, parcour [indexParcour].transform.position.z);
				transform.LookAt(cible);
				ajout = cible - transform.position;
				ajout = -Vector3.back * ajout.magnitude;
				longueurParcour = ajout.z;
				vitesse = vitesseParcour / ajout.magnitude;
			}
		}
	}
}
