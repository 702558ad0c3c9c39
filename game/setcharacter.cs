/*
 * Runs the character-select screen. It lays out portraits, click areas and buttons as screen
 * percentages, and records the control under the pointer while the mouse is held. About 0.2 s
 * after release it acts on that name. Picking a character shows a full-screen explanation texture
 * and sends the name to the object tagged CONNECTION; clicking the explanation unlocks the screen
 * again. Activation spawns the background and the model chosen by datapipe.character. DeActivation
 * hides everything and sets the static die states those spawned objects read.
 */
using UnityEngine;

public class setcharacter : MonoBehaviour {
	//宣言
	public AudioClip buttonclick;
	public AudioClip charclick;
	public AudioClip rotateclick;
	public GUITexture chichi;
	public GUITexture moppy;
	public GUITexture perry;
	public GUITexture ruru;
	public GUITexture chichiarea;
	public GUITexture moppyarea;
	public GUITexture perryarea;
	public GUITexture ruruarea;
	public GUITexture buttonBack;
	public GUITexture jellyexplain;
	public Texture[] jellytex;
	public GameObject modelmoppy;
	public GameObject modelruru;
	public GameObject modelchichi;
	public GameObject modelperry;
	public GameObject background;
	public GUITexture semibuttonleft, semibuttonright;
	string buttonInf;
	bool buttondelay;
	float buttontimeflow;
	private bool pressed;
	private bool guiactive;
	private float guitimeflow;
	float rotatetimeflow;

	/// <summary>
	/// sw and sh are read once, when the component is created, so every inset below uses the
	/// resolution at that moment and is never recomputed.
	/// </summary>
	private float sw = Screen.width;
	private float sh = Screen.height;
	//初期化
	void Start () {
		// Each rect is x, y, width and height in pixels, taken from screen percentages; with sh =
		// 1080, sh*(100-50-24)/100 gives y = 280.8.
		chichi.pixelInset = new Rect (sw * 9 / 100, sh * (100- 50-24)/100, sw * 12 / 100, sh * 18/100);
		moppy.pixelInset = new Rect (sw*9/100,	sh*(100-25-24)/100,	sw*12/100, sh*18/100);
		perry.pixelInset = new Rect (sw * 67 / 100, sh * (100 - 25 - 24) / 100, sw * 12 / 100, sh * 18 / 100);
		ruru.pixelInset = new Rect (sw * 68 / 100, sh * (100 - 50 - 24) / 100, sw * 12 / 100, sh * 18 / 100);
		chichiarea.pixelInset = new Rect (sw*9/100,	sh*(100-50.5f-23.5f)/100, sw*25/100, sh*23.5f/100);
		moppyarea.pixelInset = new Rect (sw * 9 / 100, sh * (100 - 25.5f - 23.5f) / 100, sw * 25 / 100, sh * 23.5f / 100);
		perryarea.pixelInset = new Rect (sw * 67 / 100, sh * (100 - 25.5f - 23.5f) / 100, sw * 25 / 100, sh * 23.5f / 100);
		ruruarea.pixelInset = new Rect (sw * 67 / 100, sh * (100 - 50.5f - 23.5f) / 100, sw * 25 / 100, sh * 23.5f / 100);
		buttonBack.pixelInset = new Rect (sw * 88 / 100, sh * (100 - 12 - 11.5f) / 100, sw * 8 / 100, sh * 12 / 100);
		semibuttonleft.pixelInset = new Rect (sw * 34 / 100, sh * (100 - 10 - 60) / 100, sw * 5.5f / 100, sh * 10 / 100);
		semibuttonright.pixelInset = new Rect (sw * 61 / 100, sh * (100 - 10 - 60) / 100, sw * 5.5f / 100, sh * 10 / 100);
		jellyexplain.pixelInset = new Rect (sw*0/100,	sh*0/100,	sw*100/100,	sh*100/100);
		guiactive = false;
		pressed = false;
		buttonInf = string.Empty;
		buttontimeflow = 0f;
		buttondelay = false;
		rotatetimeflow = 0f;
		guitimeflow = 0;
		// Starting hidden also sets setmodelbackground.state to die, so any such object already in
		// the scene removes itself on its next Update.
		DeActivation ();
	}

	//更新
	void Update () {
		// Hit tests repeat every frame while Fire1 is held, so buttonInf keeps the latest match;
		// the else-if order gives the back button precedence.
		if (Input.GetButton ("Fire1")) {
			if (buttonBack.HitTest (Input.mousePosition) && buttonBack.active) {
				buttonInf = buttonBack.name;
			} else if(semibuttonleft.HitTest(Input.mousePosition) && semibuttonleft.active && guiactive){
				if(datapipe.option[1] == 1 && pressed == false){
					audio.PlayOneShot(rotateclick);
					pressed = true;
				}
				// While held, the timer resets and idleleft is set again each time it passes 0.2
				// s, which at 60 fps is about every 13th frame.
				rotatetimeflow += Time.deltaTime;
				if(rotatetimeflow > 0.2){
					rotatetimeflow = 0f;
					modelplayer.state   = "idleleft";
				} 
			} else if(semibuttonright.HitTest(Input.mousePosition) && semibuttonright.active && guiactive){
				if(datapipe.option[1] == 1 && pressed == false){
					audio.PlayOneShot(rotateclick);
					pressed = true;
				}
				if(rotatetimeflow > 0.2){
					rotatetimeflow = 0f;
					modelplayer.state   = "idleright";
				} 
				rotatetimeflow += Time.deltaTime;
			} else if (chichiarea.HitTest (Input.mousePosition) && chichiarea.active && guiactive) {
				buttonInf = chichi.name;
				// The texture indices follow InstantModel's numbering: moppy 0, ruru 1, chichi 2,
				// perry 3.
				jellyexplain.texture = jellytex[2];
				guiactive = false;
			} else if (moppyarea.HitTest (Input.mousePosition) && moppyarea.active && guiactive) {
				buttonInf = moppy.name;
				jellyexplain.texture = jellytex[0];
				guiactive = false;
			} else if (ruruarea.HitTest (Input.mousePosition) && ruruarea.active && guiactive) {
				buttonInf = ruru.name;
				jellyexplain.texture = jellytex[1];
				guiactive = false;
			} else if (perryarea.HitTest (Input.mousePosition) && perryarea.active && guiactive) {
				buttonInf = perry.name;
				jellyexplain.texture = jellytex[3];
				guiactive = false;
			} else if(jellyexplain.HitTest(Input.mousePosition) && jellyexplain.active ){
				buttonInf = jellyexplain.name;
			}
		}

		if (Input.GetMouseButtonUp (0)) {
			pressed = false;
			buttondelay = true;
			rotatetimeflow = 0f;
			modelplayer.state = "idle";
		}

		// The timer is checked before it is advanced below, so the release frame never acts; the
		// action comes once more than 0.2 s has built up.
		if (buttontimeflow > .2f && buttondelay == true) {
			if(buttonInf ==buttonBack.name && buttonBack.active){
				if(datapipe.enemyenable){
					GameObject.FindWithTag("STARTING").SendMessage("Activation");
					datapipe.choosing = false;
					// DeActivation stops this audio source, so the click must follow it to be
					// heard.
					DeActivation();
					if(datapipe.option[1] == 1){
						audio.PlayOneShot(buttonclick);
					}
				} else {
					DeActivation();
					GameObject.FindWithTag("GAME").SendMessage("BackToGame");
					if(datapipe.option[1] == 1){
						audio.PlayOneShot(buttonclick);
					}
				}
			} else if (buttonInf==moppy.name || buttonInf==chichi.name ||  buttonInf==ruru.name || buttonInf==perry.name){
				if(datapipe.option[1] == 1){
					audio.PlayOneShot(charclick);
				}
				// guiactive stays false until the explanation is clicked, which blocks any further
				// pick in the meantime.
				jellyexplain.active = true;
				GameObject.FindWithTag("CONNECTION").SendMessage("characterNFC", buttonInf);
			} else if(buttonInf==jellyexplain.name){
				jellyexplain.active = false;
				guiactive = true;
			}
			
			buttonInf = string.Empty;
			buttontimeflow = 0f;
			buttondelay = false;
	    }
		if (buttondelay) {
	    	buttontimeflow += Time.deltaTime ;
	    }
	}
	void SetBackground(){GameObject.FindWithTag("BACKGROUND").SendMessage("SetBackground",1);}

	//初期化 (1) show the texture
	void Activation(){
		guiactive = true;
		if(datapipe.option[0] == 1){GameObject.FindWithTag("SOUND4").SendMessage("Play");}
		Instantiate (background);
		InstantModel();
		chichi.active = true;
		moppy.active = true;
		perry.active = true;
		ruru.active = true;
		chichiarea.active = true;
		moppyarea.active = true;
		perryarea.active = true;
		ruruarea.active = true;
		buttonBack.active = true;
		semibuttonleft.active = true;
		semibuttonright.active = true;
	}

	//初期化 (2) hidded the GUI bottun
	void DeActivation(){
		audio.Stop ();
		GameObject.FindWithTag("SOUND4").SendMessage("Stop");
		// Both fields are static, so one assignment reaches every instance at once.
		setmodelbackground.state = "die";
		modelplayer.state = "die";
		chichi.active = false;
		moppy.active = false;
		perry.active = false;
		ruru.active = false;
		chichiarea.active = false;
		moppyarea.active = false;
		perryarea.active = false;
		ruruarea.active = false;
		buttonBack.active = false;
		semibuttonleft.active = false;
		semibuttonright.active = false;
		jellyexplain.active = false;
	}
	void InstantModel(){
		// A value outside 0 to 3 spawns no model.
		if (datapipe.character == 0) {
			Instantiate(modelmoppy);
		} else if(datapipe.character==1){
			Instantiate(modelruru);
		} else if(datapipe.character==2){
			Instantiate (modelchichi);
		} else if(datapipe.character==3) {
			Instantiate(modelperry);
		}
	}

}//class
