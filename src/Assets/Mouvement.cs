/*
 * Drives the bike model each frame from the state returned by Reseau, which sets the animator
 * speed, the body and handlebar rotation, and the position.
 */
using UnityEngine;

public class Mouvement : MonoBehaviour {

    public GameObject guidon;
    float timerReset;
    float roulisEnDur;

    public bool gars;

    float resetApres = -5;

    // Use this for initialization
    void Start () {        
        timerReset = resetApres;
        // Only the model whose gars flag matches Globals.player_boy is kept, so the other copy
        // removes itself at start.
        if (Globals.player_boy != gars)
            Destroy(gameObject);
    }
	
    unsafe void Update ()
    {
        Reseau.ETAT_VELO* ve;
        ve = GetComponent<Reseau>().Valeurs();        
        
        GetComponent<Animator>().speed = ve->vitesse/20.0f;

        transform.rotation = Quaternion.Euler(roulisEnDur, ve->cap, 0.0f);
        guidon.transform.rotation = Quaternion.Euler(roulisEnDur + 270, ve->cap + 5 * ve->angleGuidon, 0.0f);

        // Network coordinates are divided by ten, so a position of (120, 0, -50) becomes (12, 0,
        // -5).
        transform.position = new Vector3(ve->pos.x/10, ve->pos.y/10, ve->pos.z/10);

        if (timerReset > 0.0f)
        {
            timerReset -= Time.deltaTime;
        }
        else
        {
            if (resetApres > 0.0f)
            {                
                GetComponent<Reseau>().SetValeursReset(8,-75,-75,0,0,0);
                GetComponent<Reseau>().ResetVelo();
                timerReset = resetApres;
            }
        }

    }
}
