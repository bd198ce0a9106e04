using UnityEngine;

public class camera : MonoBehaviour {

    public GameObject aSuivre;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 cible = aSuivre.transform.position;
        // Each frame closes 1.5 × deltaTime of the gap, about 2.5% at 60 fps.
        transform.position = Vector3.Lerp(transform.position, cible, Time.deltaTime * 1.5f);
    }
}
