/*
 * Shows the end-of-level dialog and acts on its buttons. Success and Fail turn on the background
 * and the buttons for that outcome. Update records which active button is under the pointer while
 * Fire1 is held, and runs that button's action when mouse button 0 is released. Every action
 * resets datapipe's counters and hides the dialog. It then uses SendMessage on the objects tagged
 * GAME and STAGE to restart the level or return to stage selection.
 */
using UnityEngine;

public class dialog : MonoBehaviour {
	public AudioClip buttonclick;
	public AudioClip retry;
	public AudioClip success;
	public GUITexture[] buttons;
	public GUITexture guidialog;
	public GUITexture guistar;
	public Texture[] stars;
	public Texture[] dialbackground;
	private bool pressed = false;
	private string buttonInf;
	
	private float sw = Screen.width;
	private float sh = Screen.height;

	// Use this for initialization
	void Start () {
		// GUITexture insets are screen pixels counted from the bottom-left, so on a 1000×600
		// screen the dialog spans x 250–750 and y 180–468.
		guidialog.pixelInset = new Rect(sw*25/100f, sh*30/100f, sw*50/100f, sh*48/100f);
		guistar.pixelInset = new Rect(sw*38/100f, sh*66/100f, sw*25/100f, sh*13/100f);
		// Buttons 0–2 form the success row; buttons 3–4 form a wider two-button row for the fail
		// dialog in the same height band.
		buttons[0].pixelInset = new Rect(sw*27/100f, sh*32/100f, sw*14/100f, sh*10/100f);
		buttons[1].pixelInset = new Rect(sw*43/100f, sh*32/100f, sw*14/100f, sh*10/100f);
		buttons[2].pixelInset = new Rect(sw*59/100f, sh*32/100f, sw*14/100f, sh*10/100f);
		buttons[3].pixelInset = new Rect(sw*32/100f, sh*32/100f, sw*16/100f, sh*10/100f);
		buttons[4].pixelInset = new Rect(sw*52/100f, sh*32/100f, sw*16/100f, sh*10/100f);
		
		guidialog.active = false;
		guistar.active = false;
		buttons[0].active = false;
		buttons[1].active = false;
		buttons[2].active = false;
		buttons[3].active = false;
		buttons[4].active = false;
	}
	
	// Update is called once per frame
	void Update () {
	// This runs every frame while Fire1 is held, so buttonInf ends up naming the last active
	// button under the pointer. Moving off all buttons keeps the earlier name. The active check
	// stops hidden buttons from catching clicks.
	if(Input.GetButton("Fire1")) {
				pressed = true;
				//check if we have selected the GUITexture 
				if(buttons[0].HitTest(Input.mousePosition) && buttons[0].active)
				{
					buttonInf = buttons[0].name;
				}
				else if(buttons[1].HitTest(Input.mousePosition) && buttons[1].active)
				{
					buttonInf = buttons[1].name;
				}
				else if(buttons[2].HitTest(Input.mousePosition) && buttons[2].active)
				{
					buttonInf = buttons[2].name;
				}
				else if(buttons[3].HitTest(Input.mousePosition) && buttons[3].active)
				{
					buttonInf = buttons[3].name;
				}
				else if(buttons[4].HitTest(Input.mousePosition) && buttons[4].active)
				{
					buttonInf = buttons[4].name;
				}
			}
			
			// Actions run on release and are matched by name, so each button needs a distinct
			// name.
			if(Input.GetMouseButtonUp(0)) {
	 			pressed = false;
				if(buttonInf == buttons[0].name) {
					audio.Stop();
					DataPipeReset ();
					DeActivation();
					// The click is played after DeActivation because DeActivation calls
					// audio.Stop, which would cut off a sound started earlier.
					if(datapipe.option[1] == 1)
					{
						audio.PlayOneShot(buttonclick);
					}
					// Buttons 0 and 3 hand control to the STAGE object; buttons 1 and 4 deactivate
					// and reactivate GAME to restart the level.
					GameObject.FindWithTag("GAME").SendMessage("DeActivation");
					GameObject.FindWithTag("STAGE").SendMessage("Activation");
				}else if(buttonInf == buttons[1].name) {
					audio.Stop();
					// A first win of a world's level 5 has already moved on to level 0 of the next
					// world, so Replay goes back to the level just won.
					if(datapipe.level == 0)
					{
						datapipe.nowstage--;
						datapipe.level = 5;
					}
					DataPipeReset ();
					DeActivation();
					if(datapipe.option[1] == 1)
					{
						audio.PlayOneShot(buttonclick);
					}
					GameObject.FindWithTag("GAME").SendMessage("DeActivation");
					GameObject.FindWithTag("GAME").SendMessage("Activation");
				}else if(buttonInf == buttons[2].name) {
					audio.Stop();
					// Below level 5 the next level is set and GAME restarts, so 3 becomes 4. After
					// level 5 the stage screen is shown and level returns to 1.
					if(datapipe.level<5)
					{
						DataPipeReset ();
						DeActivation();
						datapipe.level++;
						datapipe.setLevel(datapipe.level);
						GameObject.FindWithTag("GAME").SendMessage("DeActivation");
						GameObject.FindWithTag("GAME").SendMessage("Activation");
					}else
					{
						// Stages 0 and 1 open the next stage's level 1 if it is still locked.
						if(datapipe.nowstage < 2 && datapipe.stages[datapipe.nowstage+1,0] == -1)
						{
							datapipe.stages[datapipe.nowstage+1,0] = 0;
						}
						datapipe.level = 1;
						DataPipeReset ();
						DeActivation();
						GameObject.FindWithTag("GAME").SendMessage("DeActivation");
						GameObject.FindWithTag("STAGE").SendMessage("Activation");
					}
					if(datapipe.option[1] == 1)
					{
						audio.PlayOneShot(buttonclick);
					}
				}else if(buttonInf == buttons[3].name) {
					audio.Stop();
					DataPipeReset ();
					DeActivation();
					if(datapipe.option[1] == 1)
					{
						audio.PlayOneShot(buttonclick);
					}
					GameObject.FindWithTag("GAME").SendMessage("DeActivation");
					GameObject.FindWithTag("STAGE").SendMessage("Activation");
				}else if(buttonInf == buttons[4].name) {
					audio.Stop();
					DataPipeReset ();
					DeActivation();
					if(datapipe.option[1] == 1)
					{
						audio.PlayOneShot(buttonclick);
					}
					GameObject.FindWithTag("GAME").SendMessage("DeActivation");
					GameObject.FindWithTag("GAME").SendMessage("Activation");
				}
			 
				// Clearing the name means a later release outside any button triggers nothing.
				buttonInf = string.Empty;
			}
	}
	
	/// <summary>
	/// Keeps the best result per level: stages[nowstage, level-1] only rises, so a stored 3 stays 3
	/// after a 1-star win. starnumber also indexes stars.
	/// </summary>
	public void Success(int starnumber)
	{
		if(datapipe.option[1] == 1)
		{
			audio.PlayOneShot(success);
		}
		if(datapipe.stages[datapipe.nowstage,datapipe.level-1] < starnumber)
		{
			datapipe.stages[datapipe.nowstage,datapipe.level-1] = starnumber;
		}
		guidialog.texture = dialbackground[0];
		guistar.active = true;
		guistar.texture = stars[starnumber];
		guidialog.active = true;
		buttons[0].active = true;
		buttons[1].active = true;
		buttons[2].active = true;
	}
	
	public void Fail()
	{
		if(datapipe.option[1] == 1)
		{
			audio.PlayOneShot(retry);
		}
		guidialog.texture = dialbackground[1];
		guidialog.active = true;
		buttons[3].active = true;
		buttons[4].active = true;
	}
	
	public void DeActivation()
	{
		audio.Stop();
		guidialog.active = false;
		guistar.active = false;
		buttons[0].active = false;
		buttons[1].active = false;
		buttons[2].active = false;
		buttons[3].active = false;
		buttons[4].active = false;
	}
	
	/// <summary>
	/// Gives the next level 20 bullets and a zero enemy count.
	/// </summary>
	public void DataPipeReset()
	{
		datapipe.totalBullet = 20;
		datapipe.totalEnermy = 0;
	}
}
