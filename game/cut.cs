/*
 * Plays the intro cutscene: four full-screen images slide in from alternating sides, one every 2
 * seconds, each with a caption texture. Activation resets and shows the scenes. Normal or Option
 * then enables the skip button or the back button. That choice decides whether the timed end, or a
 * press on that button, sends Activation to the object tagged STARTING or OPTION. Presses take
 * effect 0.2 seconds later.
 */
using UnityEngine;

public class cut : MonoBehaviour {
	
	public GUITexture scene01;
	public GUITexture scene02;
	public GUITexture scene03;
	public GUITexture scene04;
	public GUITexture buttonskip;
	public GUITexture buttonback_;
	
	public Texture[] texttex;
	
	public AudioClip buttonclick;
	
	private float timeflow;
	private int index;
	private string buttonInf;
	private bool buttondelay;
	private float buttontimeflow;

	private float sw = Screen.width; //width size for mobile phone
	private float sh = Screen.height;

	// Use this for initialization
	void Start () {
		timeflow = 0;
		GameObject.FindWithTag("BACKGROUND").SendMessage("Start"); //background 
		scene01.pixelInset = new Rect(-1*sw,0, sw*100/100, sh*100/100);
		scene02.pixelInset = new Rect(sw,0, sw*100/100, sh*100/100);
		scene03.pixelInset = new Rect(-1*sw,0, sw*100/100, sh*100/100);
		scene04.pixelInset = new Rect(sw,0, sw*100/100, sh*100/100);

		buttonskip.pixelInset = new Rect(sw*74/100, sh*2/100, sw*22/100, sh*15/100);
		buttonback_.pixelInset = new Rect(sw*1/100, sh*89/100, sw*8/100, sh*10/100);
		
		buttonInf = string.Empty;
		buttontimeflow = 0;
		buttondelay = false;
		
		buttonback_.active = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		// index advances every 2 seconds and stops at 5. Index 4 is a pause with no slide, and
		// case 5 ends the cutscene.
		if(timeflow>=2) {
			timeflow = 0;
			if(index<5){
				index++;
			}
		}
		
		switch(index) {
		case 0:
			// At sw/2 per second, a slide starting at -sw reaches 0 after 2 seconds, just as index
			// moves on. At 1 second it sits at -sw/2.
			scene01.pixelInset = new Rect(-1*sw+sw/2*timeflow,0,sw*100/100,sh*100/100);
			break;
		case 1:
			scene02.pixelInset = new Rect(sw-sw/2*timeflow,0,sw*100/100,sh*100/100);
			break;
		case 2:
			scene03.pixelInset = new Rect(-1*sw+sw/2*timeflow,0,sw*100/100,sh*100/100);
			break;
		case 3:
			scene04.pixelInset = new Rect(sw-sw/2*timeflow,0,sw*100/100,sh*100/100);
			break;
		case 5: //time out scene
			if(buttonskip.active){
				GameObject.FindWithTag("STARTING").SendMessage("Activation");
			} else if(buttonback_.active) {
				GameObject.FindWithTag("OPTION").SendMessage("Activation");
			}
			DeActivation();
			index++;
			break;
		}
		
		// Any press starts the delay, even outside both buttons. In that case buttonInf stays
		// empty and nothing fires when the delay elapses.
		if(Input.GetButton("Fire1")){
			if(buttonskip.HitTest(Input.mousePosition) && buttonskip.active){
				buttonInf = buttonskip.name;
			} else if(buttonback_.HitTest(Input.mousePosition) && buttonback_.active){
				buttonInf = buttonback_.name;
			}
			buttondelay = true;
		}
		// buttontimeflow keeps growing after the press, whether or not the button is still held,
		// so the action fires about 0.2 seconds later.
		if(buttontimeflow>0.2f && buttondelay) {
			if(buttonInf==buttonskip.name) {
				DeActivation();
				if(datapipe.option[1]==1)
					audio.PlayOneShot(buttonclick);
				GameObject.FindWithTag("STARTING").SendMessage("Activation");
			}
			else if(buttonInf==buttonback_.name) { //in options
				DeActivation();
				if(datapipe.option[1]==1)
					audio.PlayOneShot(buttonclick);
				GameObject.FindWithTag("OPTION").SendMessage("Activation");
			}
			buttonInf = ""; buttontimeflow = 0.0f; buttondelay = false;
		}
		if(buttondelay){
			buttontimeflow += UnityEngine.Time.deltaTime;
		}
		timeflow += UnityEngine.Time.deltaTime;
	}
	
	/// <summary>
	/// Resets the timer and slides but leaves the buttons alone. Normal or Option must follow to
	/// enable one; otherwise the timed end only hides the scenes.
	/// </summary>
	void Activation(){
		GameObject.FindWithTag("BACKGROUND").SendMessage("SetBackground", 11);
		index=0; timeflow = 0;
		
		scene01.active = true;
		scene02.active = true;
		scene03.active = true;
		scene04.active = true;

		scene01.pixelInset = new Rect(-1*sw,0, sw*100/100, sh*100/100);
		scene02.pixelInset = new Rect(sw,0, sw*100/100, sh*100/100);
		scene03.pixelInset = new Rect(-1*sw,0, sw*100/100, sh*100/100);
		scene04.pixelInset = new Rect(sw,0, sw*100/100, sh*100/100);
	}
	
	void DeActivation(){
		index = 0; timeflow = 0;
		scene01.active = false;
		scene02.active = false;
		scene03.active = false;
		scene04.active = false;
		
		buttonskip.active = false;
		buttonback_.active = false;
	}
	
	/// <summary>
	/// Caption index-1 pairs with the scene currently shown. Nothing is drawn before the first
	/// slide ends, or while both buttons are hidden.
	/// </summary>
	void OnGUI(){
		if(buttonskip.active || buttonback_.active){
			if(index>0){
				GUI.DrawTexture(new Rect(sw*0/100, sh*45/100, sw*100/100, sh*15/100), texttex[index-1]);
			}
		}
	}
	
	void Option(){
		buttonback_.active = true;
	}
	
	void Normal(){
		buttonskip.active = true;
	}
}
