/*
 * Runs the title screen. It records the control under the pointer when a press begins. About 0.2 s
 * after release it opens the stage, option or character screen through SendMessage, or asks the
 * object tagged CONNECTION to quit. Activation, sent from other screens, shows the buttons and
 * selects background index 0.
 */
using UnityEngine;

public class starting : MonoBehaviour {
	//宣言
	public AudioClip buttonclick;
	public GUITexture option, play, setcharacter;
	public GUITexture title;
	public GUITexture buttonLeft;
	/// <summary>
	/// pressed restricts hit-testing to the first frame of a press, even one that misses. It is
	/// cleared only when the delayed action runs, so a later click waits until then.
	/// </summary>
	private bool pressed;
	string buttonInf;
	bool buttondelay;
	float buttontimeflow;

	private float sw = Screen.width;
	private float sh = Screen.height;


	//初期化
	void Start () {
		option.pixelInset = new Rect (sw * 74 / 100, sh * 22 / 100, sw * 25 / 100, sh * 14 / 100);
		play.pixelInset = new Rect (sw * 74 / 100, sh * (100 - 26 - 37) / 100, sw * 25 / 100, sh * 19 / 100);
		setcharacter.pixelInset = new Rect (sw * 74 / 100, sh * 7 / 100, sw * 25 / 100, sh * 14 / 100);
		title.pixelInset = new Rect (sw * 5 / 100, sh * 50 / 100, sw * 50 / 100, sh * 40 / 100);
		buttonLeft.pixelInset = new Rect (sw * 1 / 100, sh * 89 / 100, sw * 8 / 100, sh * 10 / 100);
		buttonInf = string.Empty;
		buttontimeflow = 0f;
		buttondelay = false;
		// sound.Play ignores calls while its clip is running, so sending Play again later does not
		// restart the music.
		if(datapipe.option[0] == 1){GameObject.FindWithTag("SOUND0").SendMessage("Play");}
		DeActivation();
	}

	//更新
	void Update () {
		//play clicked
		if (Input.GetButton ("Fire1") && pressed == false) {
			pressed = true;
			if (play.HitTest (Input.mousePosition) && play.active) {
				buttonInf = play.name;
			} else if (option.HitTest (Input.mousePosition) && option.active) {
				buttonInf = option.name;
			} else if (setcharacter.HitTest (Input.mousePosition) && setcharacter.active) {
				buttonInf = setcharacter.name;
			} else if (buttonLeft.HitTest (Input.mousePosition) && buttonLeft.active) {
				buttonInf = buttonLeft.name;
			}
		}

		if (Input.GetMouseButtonUp (0)) {
			buttondelay = true;
		}

		if (buttontimeflow > .2f && buttondelay == true) {
				if (buttonInf == play.name && play.active) {
				DeActivation ();
				if(datapipe.option[1] == 1){audio.PlayOneShot(buttonclick);}
				// SOUND0 keeps playing here, and the stage screen's Activation sends Play again,
				// which sound ignores while running.
				GameObject.FindWithTag("STAGE").SendMessage("Activation_icon");
				GameObject.FindWithTag("STAGE").SendMessage("Activation");
			} else if (buttonInf == option.name && option.active) {
				GameObject.FindWithTag("OPTION").SendMessage("Activation");
				DeActivation ();
				if(datapipe.option[1] == 1){audio.PlayOneShot(buttonclick);}
				GameObject.FindWithTag("SOUND0").SendMessage("Stop");
			} else if (buttonInf == setcharacter.name && setcharacter.active) {
				// choosing is set before the character screen opens, and cleared by its back
				// button when enemyenable is true.
				datapipe.choosing = true;
				GameObject.FindWithTag("SETCHARACTER").SendMessage("Activation");
				GameObject.FindWithTag("SETCHARACTER").SendMessage("SetBackground");
				DeActivation();
				if(datapipe.option[1] == 1){audio.PlayOneShot(buttonclick);}
				GameObject.FindWithTag("SOUND0").SendMessage("Stop");
			} else if(buttonInf == buttonLeft.name && buttonLeft.active){
				if(datapipe.option[1] == 1){audio.PlayOneShot(buttonclick);}
				GameObject.FindWithTag("CONNECTION").SendMessage("ApplicationQuit");
			}
			// Clearing pressed together with the other input state re-enables hit-testing for the
			// next press.
			pressed=false;
			buttonInf=string.Empty;
			buttontimeflow=0f;
			buttondelay=false;
		}
		if (buttondelay == true) {
			buttontimeflow+=Time.deltaTime;
		}
	}

	//初期化 (2) hidded the GUI bottun
	void DeActivation(){
		audio.Stop();
		title.active = false;
		play.active = false;
		option.active = false;
		setcharacter.active = false;
		buttonLeft.active = false;
	}

	//初期化 (1) show the texture
	void Activation(){
		if(datapipe.option[0] == 1){GameObject.FindWithTag("SOUND0").SendMessage("Play");}
		title.active = true;
		play.active = true;
		option.active = true;
		setcharacter.active = true;
		buttonLeft.active = true;
		GameObject.FindWithTag("BACKGROUND").SendMessage("SetBackground",  0);
	}


}//class
