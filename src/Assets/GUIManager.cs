/*
 * Drives the on-screen HUD. Start adds and sets up a GUIText on the object tagged "World", then
 * prepares a shared GUIStyle. Other scripts call sendGuiMessage to change the centred message and,
 * through the second overload, to raise a right or left arrow. Update clears those arrows five
 * seconds after the latest message. OnGUI reads Globals to draw the avatar for the chosen
 * character and mood, the fault count, the ZigZag score and the star count.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour {
	private string s_guiText = "Prends les etoiles !";
	private bool drawGuiText = true;
	/// <summary>
	/// One style object is shared by every label in OnGUI, so its alignment is set again before
	/// each group of labels.
	/// </summary>
	private GUIStyle myStyle = new GUIStyle();
	public Texture[] signals;
	public Texture[] AvatarBoy;
	public Texture[] AvatarGirl;
	public Texture cadre;
	private bool guiLeft = false;
	private bool guiRight = false;
	/// <summary>
	/// Holds Time.timeSinceLevelLoad at the latest message. It starts at 0, so arrows raised before
	/// any message are cleared five seconds into the level.
	/// </summary>
	private float tm_guiTextDisplay;
	private float tmCD_guiTextDisplay;

	public Font krash;

	public Texture star;

	// Use this for initialization
	void Start () {
		tmCD_guiTextDisplay = 5f;
		// Each line looks up the "World" object again. The component must be added here before the
		// following lines read it with GetComponent. The pixel offset places the text centred
		// horizontally, 55 pixels below the top of the screen.
		GameObject.FindGameObjectWithTag("World").AddComponent(typeof(GUIText));
		GameObject.FindGameObjectWithTag("World").GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, Screen.height - 55); 
		GameObject.FindGameObjectWithTag("World").GetComponent<GUIText>().anchor = TextAnchor.MiddleCenter;
		GameObject.FindGameObjectWithTag("World").GetComponent<GUIText>().alignment = TextAlignment.Center;
		GameObject.FindGameObjectWithTag("World").GetComponent<GUIText>().fontSize = 20;
		GameObject.FindGameObjectWithTag("World").GetComponent<GUIText>().font = krash;
		GameObject.FindGameObjectWithTag("World").GetComponent<GUIText>().color = Color.black;

		myStyle.font = krash;
		myStyle.fontSize = 15;
		myStyle.alignment = TextAnchor.MiddleCenter;
		myStyle.normal.textColor = Color.gray;

		// Scenes 3 and 4 add a warning about signs to the opening message.
		if (Application.loadedLevelName == "Scene 3" || Application.loadedLevelName == "Scene 4") {
			s_guiText = "Prends les etoiles !\n\n Fais attention aux panneaux!";
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Only the arrows are cleared here; the message text stays. For example, a message sent at
		// 12 s keeps its arrow until timeSinceLevelLoad passes 17 s.
		if(drawGuiText && (Time.timeSinceLevelLoad - tm_guiTextDisplay > tmCD_guiTextDisplay)){
			guiRight=false;
			guiLeft=false;
		}
	}

	public void sendGuiMessage(string msg){
		s_guiText = msg;
		drawGuiText = true;
		tm_guiTextDisplay = Time.timeSinceLevelLoad;
		GameObject.FindGameObjectWithTag("World").GetComponent<GUIText>().enabled = true;
	}

	/// <summary>
	/// Arrow flags are only ever set here, never cleared, so a second call cannot remove an arrow.
	/// Update clears both flags once the five-second window ends.
	/// </summary>
	public void sendGuiMessage(string msg, bool r, bool l){
		s_guiText = msg;
		drawGuiText = true;
		tm_guiTextDisplay = Time.timeSinceLevelLoad;
		if(r) {
			guiRight = true;
		}
		if (l) {
			guiLeft = true;
		}
	}

	public void setMood(){
		Globals.mood = !Globals.mood;
	}

	/// <summary>
	/// Index 0 of each avatar array is used while Globals.mood is true and index 1 otherwise. The
	/// frame texture is drawn last over the same 100×100 rectangle, so it sits on top of the
	/// avatar.
	/// </summary>
	void OnGUI (){
		if (Globals.player_boy) {
			if(Globals.mood){
				GUI.DrawTexture(new Rect(Screen.width - 110,10,100,100), AvatarBoy[0]);
			}else{
				GUI.DrawTexture(new Rect(Screen.width - 110,10,100,100), AvatarBoy[1]);
			}
		}else{
			if(Globals.mood){
				GUI.DrawTexture(new Rect(Screen.width - 110,10,100,100), AvatarGirl[0]);
			}else{
				GUI.DrawTexture(new Rect(Screen.width - 110,10,100,100), AvatarGirl[1]);
			}
		}
		GUI.DrawTexture(new Rect(Screen.width - 110,10,100,100), cadre);

		myStyle.alignment = TextAnchor.MiddleCenter;
		if(drawGuiText){
			GUI.Label(new Rect(Screen.width/2,20,100,30), s_guiText, myStyle);
			// If both flags are set, only the right arrow, signals[0], is shown.
			if(guiRight){
				GUI.DrawTexture(new Rect(Screen.width/2-50, 45,50,50), signals[0]);
			}else if(guiLeft){
				GUI.DrawTexture(new Rect(Screen.width/2-50, 45,50,50), signals[1]);
			}
		}
		
		// The counters are drawn on every OnGUI call, whether or not a message is showing.
		myStyle.alignment = TextAnchor.MiddleLeft;
		GUI.Label(new Rect(10,10,100,30), "Nombre fautes " + Globals.nbFautes, myStyle);
		GUI.Label(new Rect(10,40,100,30), "ZigZag " + Globals.scoreRoute, myStyle);
		GUI.DrawTexture(new Rect(10,60,35,35), star);
		GUI.Label(new Rect(50,70,100,30), "" + Globals.score, myStyle);
	}
}
