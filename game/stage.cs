/*
 * Drives the stage-select screen. The left and right buttons cycle backtexind through three
 * worlds, updating the title, the background and datapipe.nowstage. Five stage icons start a level
 * when their entry in datapipe.stages is not -1. A press records a control name, the release
 * starts a timer, and the action runs once more than 0.2 s has passed. Activation and DeActivation
 * arrive through SendMessage, and showGrades tells the objects tagged STAGE1 to STAGE5 whether
 * each stage is locked.
 */
using UnityEngine;

public class stage : MonoBehaviour {

	public AudioClip buttonclick;
	public AudioClip rotate;
	public GUITexture buttonback;
	public GUITexture buttonLeft;
	public GUITexture buttonRight;
	public GUITexture[] stageicon;
	public GUITexture[] stagestar;
	public GUITexture title;
	public Texture[] titletex;
	/// <summary>
	/// backtexind is the world on screen, kept in step with datapipe.nowstage and wrapped within 0
	/// to 2 by the arrow branches.
	/// </summary>
	int backtexind;

	string buttonInf;
	bool buttondelay;
	float buttontimeflow;

	private float sw = Screen.width;
	private float sh = Screen.height;

	// Use this for initialization
	void Start () {
		buttonLeft.pixelInset = new Rect (sw * 10 / 100, sh * 78 / 100, sw * 5.5f / 100, sh * 10 / 100);
		buttonRight.pixelInset = new Rect (sw * 84.5f / 100, sh * 78 / 100, sw * 5.5f / 100, sh * 10 / 100);
		buttonback.pixelInset = new Rect (sw * 1 / 100, sh * 89 / 100, sw * 8 / 100, sh * 10 / 100);
		stageicon [0].pixelInset = new Rect (sw * 5 / 100, sh * 25 / 100, sw * 12 / 100, sh * 20 / 100);
		stageicon [1].pixelInset = new Rect (sw * 23 / 100, sh * 35 / 100, sw * 12 / 100, sh * 20 / 100);
		stageicon [2].pixelInset = new Rect (sw * 44 / 100, sh * 40 / 100, sw * 12 / 100, sh * 20 / 100);
		stageicon [3].pixelInset = new Rect (sw * 65 / 100, sh * 35 / 100, sw * 12 / 100, sh * 20 / 100);
		stageicon [4].pixelInset = new Rect (sw * 83 / 100, sh * 25 / 100, sw * 12 / 100, sh * 20 / 100);
		stagestar [0].pixelInset = new Rect (sw * 5 / 100, sh * 23 / 100, sw * 12 / 100, sh * 10 / 100);
		stagestar [1].pixelInset = new Rect (sw * 23 / 100, sh * 33 / 100, sw * 12 / 100, sh * 10 / 100);
		stagestar [2].pixelInset = new Rect (sw * 44 / 100, sh * 38 / 100, sw * 12 / 100, sh * 10 / 100);
		stagestar [3].pixelInset = new Rect (sw * 65 / 100, sh * 33 / 100, sw * 12 / 100, sh * 10 / 100);
		stagestar [4].pixelInset = new Rect (sw * 83 / 100, sh * 23 / 100, sw * 12 / 100, sh * 10 / 100);
		title.pixelInset = new Rect (sw * 23 / 100, sh * 70 / 100, sw * 54 / 100, sh * 20 / 100);
		DeActivation ();
		backtexind = 0;
		buttonInf = string.Empty;
		buttontimeflow = 0f;
		buttondelay = false;
		GameObject.FindWithTag("SYSTEM").SendMessage("FirstStage");
		GameObject.FindWithTag("CONNECTION").SendMessage("CallSetLevels");
	}
	
	// Update is called once per frame
	void Update () {

		//button clicked
		if (Input.GetButton ("Fire1")) {
			if (buttonLeft.HitTest (Input.mousePosition) && buttonLeft.active) {
					buttonInf = buttonLeft.name;
			} else if (buttonRight.HitTest (Input.mousePosition) && buttonRight.active) {
				buttonInf = buttonRight.name;
			} else if(buttonback.HitTest(Input.mousePosition) && buttonback.active){
				buttonInf = buttonback.name;
			} else if (stageicon [0].HitTest (Input.mousePosition) && stageicon [0].active && datapipe.stages [datapipe.nowstage, 0] != -1) {
				buttonInf = stageicon [0].name;
			} else if (stageicon [1].HitTest (Input.mousePosition) && stageicon [1].active && datapipe.stages [datapipe.nowstage, 1] != -1) {
				buttonInf = stageicon [1].name;
			} else if (stageicon [2].HitTest (Input.mousePosition) && stageicon [2].active && datapipe.stages [datapipe.nowstage, 2] != -1) {
				buttonInf = stageicon [2].name;
			} else if (stageicon [3].HitTest (Input.mousePosition) && stageicon [3].active && datapipe.stages [datapipe.nowstage, 3] != -1) {
				buttonInf = stageicon [3].name;
			} else if (stageicon [4].HitTest (Input.mousePosition) && stageicon [4].active && datapipe.stages [datapipe.nowstage, 4] != -1) {
				buttonInf = stageicon [4].name;
			}
		}

		//button released
		if (Input.GetMouseButtonUp (0)) {
			buttondelay = true;
		}

		//execute
		if (buttontimeflow > .2f && buttondelay == true) {
			// Left wraps from 0 to 2 and right from 2 to 0; from 0, left gives 2, background index
			// 2 + 2 = 4, titletex[2] and nowstage 2.
			if (buttonInf == buttonLeft.name) {
				if( backtexind > 0){
					backtexind -- ;
				} else if(backtexind <= 0){
					backtexind = 2;
				}
				if(datapipe.option[1] == 1){audio.PlayOneShot(rotate);}
				GameObject.FindWithTag("BACKGROUND").SendMessage("SetBackground",  2 + backtexind);
				title.texture = titletex[backtexind];
				datapipe.nowstage = backtexind;
				// showGrades reads datapipe.stages using nowstage, so nowstage has to be assigned
				// before this call.
				showGrades();
			} else if(buttonInf == buttonRight.name) {
				if(backtexind < 2) {
					backtexind ++ ;
				} else if(backtexind>=2){
					backtexind = 0;
				} 
				if(datapipe.option[1] == 1){audio.PlayOneShot(rotate);}
				title.texture = titletex[backtexind];
				GameObject.FindWithTag("BACKGROUND").SendMessage("SetBackground",  2 + backtexind);
				datapipe.nowstage = backtexind;
				showGrades();
			}else if(buttonInf == buttonback.name) {
				// Back resets nowstage to 0, so the next Activation opens on the first world.
				GameObject.FindWithTag("STARTING").SendMessage("Activation");
				datapipe.nowstage = 0;
				DeActivation();
				DeActivation_icon();
				if(datapipe.option[1] == 1){audio.PlayOneShot(buttonclick);}
			}else if(buttonInf == stageicon[0].name) {
				// Icon i sets level i + 1 and stops the music on SOUND0; the switch to the game
				// happens in the check below.
				datapipe.setLevel(1);
				GameObject.FindWithTag("SOUND0").SendMessage("Stop");
			}else if(buttonInf == stageicon[1].name) {
				datapipe.setLevel(2);
				GameObject.FindWithTag("SOUND0").SendMessage("Stop");
			}else if(buttonInf == stageicon[2].name) {
				datapipe.setLevel(3);
				GameObject.FindWithTag("SOUND0").SendMessage("Stop");
			}else if(buttonInf == stageicon[3].name) {
				datapipe.setLevel(4);
				GameObject.FindWithTag("SOUND0").SendMessage("Stop");
			}else if(buttonInf == stageicon[4].name) {
				datapipe.setLevel(5);
				GameObject.FindWithTag("SOUND0").SendMessage("Stop");
			}
			// Any recorded name containing the text stage triggers the switch, so this relies on
			// how the icon objects are named; an empty buttonInf never matches.
			if(buttonInf.Contains("stage")) {
				DeActivation();
				// The click plays after DeActivation, whose audio.Stop would cut it off.
				if(datapipe.option[1] == 1){audio.PlayOneShot(buttonclick);}
				GameObject.FindWithTag("GAME").SendMessage("Activation");
			}
			buttonInf = string.Empty;
			buttontimeflow = 0f;
			buttondelay = false;
		}//buttonflow
		if (buttondelay == true) {
			buttontimeflow += Time.deltaTime;
		}
	}//update

	void DeActivation(){
		audio.Stop ();
		buttonback.active = false;
		buttonLeft.active = false;
		buttonRight.active = false;
		DeActivation_icon ();
	}

	void DeActivation_icon(){
		// The loops assume stageicon and stagestar each hold at least five entries.
		for (int i = 0; i < 5; i++) {
			stageicon [i].active = false;
			stagestar [i].active = false;
		}
		title.active = false;
	}

	void Activation(){
		if(datapipe.option[0] == 1){GameObject.FindWithTag("SOUND0").SendMessage("Play");}
		// The screen opens on datapipe.nowstage, which must be a valid index into titletex and
		// into the first dimension of datapipe.stages.
		backtexind = datapipe.nowstage;
		title.texture = titletex [datapipe.nowstage];
		GameObject.FindWithTag("BACKGROUND").SendMessage("SetBackground",  2 + datapipe.nowstage);
		buttonLeft.active = true;
		buttonRight.active = true;
		buttonback.active = true;
		// Activation_icon also runs showGrades, so lock states are refreshed every time the screen
		// opens.
		Activation_icon ();
	}
	void Activation_icon(){
		for (int i = 0; i < 5; i++) {
			stageicon [i].active = true;
			stagestar [i].active = true;
		}
		title.active = true;
		showGrades ();
	}

	void showGrades(){
		for (int i = 0; i < 5; i++) {
			// Tags are numbered from 1, so entry i goes to STAGE(i+1); -1 sends Locked, and any
			// other value is passed to Unlocked as its argument.
			int num = datapipe.stages[datapipe.nowstage, i];
			if(num == -1){
				GameObject.FindWithTag("STAGE"+(i+1)).SendMessage("Locked");
			} else {
				GameObject.FindWithTag("STAGE"+(i+1)).SendMessage("Unlocked", num);
			}
		}
	}


}//class
