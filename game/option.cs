/*
 * Runs the options screen: it lays out its GUI textures as fractions of the screen, records which
 * active button is under the mouse while Fire1 is held, and acts on it once the mouse is released
 * and 0.1 s has passed. Music, sound-effect and animation settings live in datapipe.option as 1 or
 * -1 and are flipped by multiplying by -1, with the matching texture of each pair shown while the
 * menu is open. Activation and DeActivation show or hide the menu, and the character gallery
 * replaces it with a full-screen image cycled by the arrow buttons.
 */
using UnityEngine;

public class option : MonoBehaviour {
    public AudioClip buttonclick; //Sound for button click
    public GameObject background;
    public GUITexture buttonBack; //Button "Back"
    public GUITexture introcharacter; //Image for showing character
    /// <summary>
    /// Index 0 is shown while the setting is -1 and index 1 while it is 1; both pairs share one
    /// rectangle so they stack in place.
    /// </summary>
    public GUITexture[] bgm; //Turn BGM off or on
    public GUITexture[] se; //Turn SE off or on
    public GUITexture[] anima; //Turn Animation off or on
    public GUITexture gameintro; //Button for making cut scene from begininng
    public GUITexture charintro; //Button for showing character
    public GUITexture buttonback_; //Button "Back"
    public GUITexture buttonleft; //Button "<" <==
    public GUITexture buttonright; //Button ">"  ==>
    public Texture[] charactertex; //the number of character
    private float sw = Screen.width;
    private float sh = Screen.height;
    /// <summary>
    /// Name of the pressed button, or the fixed keys bgm, se and anima for the toggle pairs; empty
    /// when nothing is pending.
    /// </summary>
    private string buttonInf; //buttonInf stores the name 
    /// <summary>
    /// Gallery image index, kept within 0 to 3 with wraparound.
    /// </summary>
    private int backtexind; //Index number of character image
    /// <summary>
    /// Set on mouse release; while true, buttontimeflow counts up and the pending action runs once
    /// it passes 0.1 s.
    /// </summary>
    private bool buttondelay;
    private float buttontimeflow;

	// Use this for initialization
	void Start () {
        // Sizes and positions are percentages of sw and sh, which are read once when the component
        // is created, so a later resolution change does not move them.
        buttonBack.pixelInset = new Rect(sw * 88 / 100, sh * 76.5f / 100, sw * 8 / 100, sh * 12 / 100f);
        bgm[0].pixelInset = new Rect(sw * 11 / 100, sh * 42 / 100, sw * 22 / 100, sh * 18 / 100);
        bgm[1].pixelInset = new Rect(sw * 11 / 100, sh * 42 / 100, sw * 22 / 100, sh * 18 / 100);
        se[0].pixelInset = new Rect(sw * 39.5f / 100, sh * 42 / 100, sw*22 /100, sh*18 /100);
        se[1].pixelInset = new Rect(sw * 39.5f / 100, sh * 42 / 100, sw * 22 / 100, sh * 18 / 100);
        anima[0].pixelInset = new Rect(sw * 68 / 100, sh * 42 / 100, sw * 22 / 100, sh * 18 / 100);
        anima[1].pixelInset = new Rect(sw * 68 / 100, sh * 42 / 100, sw * 22 / 100, sh * 18 / 100);
        gameintro.pixelInset = new Rect(sw * 34 / 100, sh * 13 / 100, sw * 24 / 100, sh * 15 / 100);
        charintro.pixelInset = new Rect(sw * 66 / 100, sh * 13 / 100, sw * 24 / 100, sh * 15 / 100);
        buttonleft.pixelInset = new Rect(sw * 10 / 100, sh * 10 / 100, sw * 5.5f / 100, sh * 10 / 100);
        buttonright.pixelInset = new Rect(sw * 84.5f / 100, sh * 10 / 100, sw * 5.5f / 100, sh * 10 / 100);
        buttonback_.pixelInset = new Rect(sw * 1 / 100, sh * 89 / 100, sw * 8 / 100, sh * 10 / 100);
        // The gallery image spans from -1% to 100% on both axes, slightly past the lower and left
        // edges.
        introcharacter.pixelInset = new Rect(sw * -1 / 100, sh * -1 / 100, sw * 101 / 100, sh * 101 / 100);

        buttonInf = string.Empty;
        buttontimeflow = 0;
        buttondelay = false;
        backtexind = 0;
        // DeActivation leaves the gallery controls alone, so they are hidden separately here.
        DeActivation();
        buttonback_.active = false;
        buttonleft.active = false;
        buttonright.active = false;
	}
	
	// Update is called once per frame
	void Update () {

//when mouse button is on
//the name of button is get to buttonInf
        if (Input.GetButton("Fire1"))
        {
            // The else-if chain gives the first active match priority, and each held frame
            // overwrites buttonInf, so dragging onto another button before release changes the
            // pending action.
            if (buttonBack.HitTest(Input.mousePosition) && buttonBack.active)
            {
                buttonInf = buttonBack.name;
            }
            else if (bgm[0].HitTest(Input.mousePosition) && bgm[0].active)
            {
                buttonInf = "bgm";
            }
            else if (bgm[1].HitTest(Input.mousePosition) && bgm[1].active)
            {
                buttonInf = "bgm";
            }
            else if (se[0].HitTest(Input.mousePosition) && se[0].active)
            {
                buttonInf = "se";
            }
            else if (se[1].HitTest(Input.mousePosition) && se[1].active)
            {
                buttonInf = "se";
            }
            else if (anima[0].HitTest(Input.mousePosition) && anima[0].active)
            {
                buttonInf = "anima";
            }
            else if (anima[1].HitTest(Input.mousePosition) && anima[1].active)
            {
                buttonInf = "anima";
            }
            else if (gameintro.HitTest(Input.mousePosition) && gameintro.active)
            {
                buttonInf = gameintro.name;
            }
            else if (charintro.HitTest(Input.mousePosition) && charintro.active)
            {
                buttonInf = charintro.name;
            }
            else if (buttonleft.HitTest(Input.mousePosition) && buttonleft.active)
            {
                buttonInf = buttonleft.name;
            }
            else if (buttonright.HitTest(Input.mousePosition) && buttonright.active)
            {
                buttonInf = buttonright.name;
            }
            else if (buttonback_.HitTest(Input.mousePosition) && buttonback_.active)
            {
                buttonInf = buttonback_.name;
            }
        }

        // Release anywhere starts the delay even with nothing pending; the block below then only
        // resets the state.
        if (Input.GetMouseButtonUp(0))
        {
            buttondelay = true;
        }

//Function of buttons depend on information
        if ((buttontimeflow > 0.1f) && buttondelay)
        {
            // Back is the only action that rechecks that its button is still active before
            // running.
            if (buttonInf == buttonBack.name && buttonBack.active)
            {
                GameObject.FindWithTag("STARTING").SendMessage("Activation");
                DeActivation();
                if (datapipe.option[1] == 1)
                {
                    audio.PlayOneShot(buttonclick);
                }
            }
            else if (buttonInf == gameintro.name)
            {
                DeActivation();
                GameObject.FindWithTag("CUT").SendMessage("Activation");
                GameObject.FindWithTag("CUT").SendMessage("Option");
            }
            else if (buttonInf == charintro.name)
            {
                DeActivation();
                buttonback_.active = true;
                buttonleft.active = true;
                buttonright.active = true;
                introcharacter.active = true;
            }
            else if (buttonInf == "bgm")
            {
                // Multiplying by -1 keeps the value at 1 or -1; music stops at -1 and restarts at
                // 1, with a click if sound effects are on.
                datapipe.option[0] *= -1;
                if (datapipe.option[0] == -1)
                {
                    audio.Stop();
                    if (datapipe.option[1] == 1)
                    {
                        audio.PlayOneShot(buttonclick);
                    }
                }
                else if (datapipe.option[0] == 1)
                {
                    audio.Play();
                    if (datapipe.option[1] == 1)
                    {
                        audio.PlayOneShot(buttonclick);
                    }
                }
            }
            else if (buttonInf == "se")
            {
                // The click plays before the flip, so turning effects off still clicks and turning
                // them on is silent.
                if (datapipe.option[1] == 1)
                {
                    audio.PlayOneShot(buttonclick);
                }
                datapipe.option[1] *= -1;
            }
            else if (buttonInf == "anima")
            {
                if (datapipe.option[1] == 1)
                {
                    audio.PlayOneShot(buttonclick);
                }
                datapipe.option[2] *= -1;
            }
            else if (buttonInf == buttonleft.name)
            {
                // Left wraps from 0 to 3 and right from 3 to 0, so the gallery loops over four
                // entries of charactertex.
                if (backtexind > 0)
                {
                    backtexind -= 1;
                }
                else if (backtexind <= 0)
                {
                    backtexind = 3;
                }
                introcharacter.texture = charactertex[backtexind];
            }
            else if (buttonInf == buttonright.name)
            {
                if (backtexind < 3)
                {
                    backtexind += 1;
                }
                else if (backtexind >= 3)
                {
                    backtexind = 0;
                }
                introcharacter.texture = charactertex[backtexind];
            }
            else if (buttonInf == buttonback_.name)
            {
                buttonback_.active = false;
                buttonleft.active = false;
                buttonright.active = false;
                introcharacter.active = false;
                // Leaving the gallery reopens the menu through Activation, which also spawns the
                // background again.
                Activation();
            }

            // Clearing all three values means each release runs at most one action.
            buttonInf = string.Empty;
            buttontimeflow = 0;
            buttondelay = false;
        }

        // buttonBack.active serves as the sign that the menu is open; only then is one texture of
        // each toggle pair shown for the current setting.
        if (buttonBack.active)
        {
            if (datapipe.option[0] == -1)
            {
                bgm[0].active = true;
                bgm[1].active = false;
            }
            else if (datapipe.option[0] == 1)
            {
                bgm[1].active = true;
                bgm[0].active = false;
            }

            if (datapipe.option[1] == -1)
            {
                se[0].active = true;
                se[1].active = false;
            }
            else if (datapipe.option[1] == 1)
            {
                se[1].active = true;
                se[0].active = false;
            }

            if (datapipe.option[2] == -1)
            {
                anima[0].active = true;
                anima[1].active = false;
            }
            else if (datapipe.option[2] == 1)
            {
                anima[1].active = true;
                anima[0].active = false;
            }
        }

        if (buttondelay)
        {
            buttontimeflow += Time.deltaTime;
        }
	}

//Active option menu
    void Activation()
    {
        // Music resumes only when its setting is 1; then the background prefab is spawned and an
        // object tagged BACKGROUND is sent SetBackground with 1.
        if (datapipe.option[0] == 1)
        {
            audio.Play();
        }
        Instantiate(background);
        GameObject.FindWithTag("BACKGROUND").SendMessage("SetBackground", 1);
        buttonBack.active = true;
        gameintro.active = true;
        charintro.active = true;
        buttonback_.active = false;
        buttonleft.active = false;
        buttonright.active = false;
    }

//Deactive option menu
    void DeActivation()
    {
        audio.Stop();
        introcharacter.active = false;
        setmodelbackground.state = "die";
        buttonBack.active = false;
        bgm[0].active = false;
        bgm[1].active = false;
        se[0].active = false;
        se[1].active = false;
        anima[0].active = false;
        anima[1].active = false;
        gameintro.active = false;
        charintro.active = false;
    }
}
