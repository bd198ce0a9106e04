/*
 * Sums the frame-to-frame heading change from Reseau and, every two seconds, turns that sum into a
 * change of Globals.scoreRoute.
 */
using UnityEngine;

public class gestionScore : MonoBehaviour {

    float temps = 0;

    float scoreCumule = 0;
    float dureeBienPasBien = 2;
    float dureeBienPasBienReset = 2;

    float seuilMaxParSeconde = 20;

    float ancienCap = -1;

	// Use this for initialization
	void Start () {
        Globals.score = 0;
        Globals.nbFautes = -1;
        Globals.scoreRoute = -5;
	}
	
	unsafe void Update () {

        dureeBienPasBien -= Time.deltaTime;
        if (dureeBienPasBien < 0.0f)
        {
            dureeBienPasBien = dureeBienPasBienReset;
            // The turning above 40 degrees per window adds a tenth to the score. For example, 140
            // gives (140-40)/10 = +10, and 0 gives -4.
            Globals.scoreRoute += (int) (scoreCumule - seuilMaxParSeconde * dureeBienPasBienReset)/10;

            if (Globals.scoreRoute <= 0)
                Globals.scoreRoute = 0;

            scoreCumule = 0.0f;
        }

        temps += Time.deltaTime;

        float prendreEnCompte;

        Reseau.ETAT_VELO* v;
        v = GetComponent<Reseau>().Valeurs();

        if (ancienCap == -1) ancienCap = v->cap;

        prendreEnCompte = Mathf.Abs(v->cap - ancienCap);
        // A change above 180 counts as zero, so going from 359 to 1 adds nothing.
        if (prendreEnCompte > 180.0f)
            prendreEnCompte = 0;

        scoreCumule = scoreCumule + prendreEnCompte;

        ancienCap = v->cap;
    }
}
