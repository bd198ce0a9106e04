using UnityEngine;

public class Score : MonoBehaviour {
	
	/// <summary>
	/// Static fields keep their values when Application.LoadLevel switches scenes.
	/// </summary>
	public static int parcour;
	public static int etoile;
	public static int total;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
