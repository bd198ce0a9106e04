/*
 * Fills a TextMesh once at Start, choosing the content by the object's name. The total is score
 * minus scoreRoute minus nbFautes, cut to an int; for example, 5 stars, 1 ZigZag and 2 faults give
 * 2.
 */
using UnityEngine;

public class Text : MonoBehaviour {

	// Use this for initialization
	void Start () {
		switch(this.name)
		{
		case "Total":
			this.GetComponent<TextMesh>().text = "Total : " + (int)(Globals.score - Globals.scoreRoute - Globals.nbFautes);
			break;
		case "Parcour":
			this.GetComponent<TextMesh>().text = "ZigZag : " + -(Globals.scoreRoute) + " |  Fautes : " + -Globals.nbFautes;
			break;
		case "Etoile":
			this.GetComponent<TextMesh>().text = "Etoiles : " + Globals.score;
			break;
		default:
			this.GetComponent<TextMesh>().text = "rien";
			break;
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
