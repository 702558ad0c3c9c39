/*
 * Runs the in-play screen of a stage: it lays out GUITextures as percentages of the screen size,
 * turns a mouse drag into a charged throw, bobs the player up and down, and decides win or loss
 * from the shared datapipe counters. Activation shows a stage and spawns its enemies, DeActivation
 * hides everything, and BackToGame restores the view after the character chooser. Buttons are
 * remembered on press and acted on 0.2 seconds after the mouse is released. Most timers advance by
 * bufferdeltatime, which is zero while datapipe.stop is set, so a pause freezes them. Other
 * objects are driven through FindWithTag and SendMessage.
 */
using UnityEngine;
using System.Collections;

public class game : MonoBehaviour
{
  public  GUIStyle guistyle;
  public AudioClip buttonclick;
  public AudioClip gage;
  public GameObject bullet;
  public GameObject enermy01;
  public GameObject enermy02;
  public GameObject enermy03;
  public GameObject enermy04;
  public GameObject moss;
  public GameObject bough;
  /// <summary>
  /// Count of throws made since the last reset; aiming and the fail test only run while it is zero.
  /// </summary>
  public static int bulletCount;
  public GUITexture disable;
  public GUITexture playerfloor;
  public Texture[] floortex;
  public GUITexture player;
  public GUITexture buttonmenu;
  public GUITexture buttonreplay;
  public GUITexture buttonchangec;
  public GUITexture[] tree;

 public Texture[] treetex;
  public GUITexture backbubble00;
  public GUITexture backbubble01;
  public Texture[] controllerbodytex;
  public Texture[] controllerarrowtex;
  public Texture[] fullchargetex;
  public Texture[] leveltex;
  public GUITexture jellyexplain;
  /// <summary>
  /// Gates input, the OnGUI display and the idle animation; it is static, so other classes can read
  /// or set it.
  /// </summary>
  public static bool guiactive;

  private double timeflow = 0;
  private float postimeflow = 0; 
  private float endingtimeflow = 0;
  private int playerposition = 0;
  private int playerdirection;
  private float playeracc = 0;
  private int power;
  private float outlx;
  private float outly;
  private bool loaded;
  private int extraenermy = 0;
  private float centerx = 0;
  private float centery = 0;
  /// <summary>
  /// Screen size is read once when the component is created, and every inset below is a share of
  /// these values, so a later resize is not picked up.
  /// </summary>
  private float sw = Screen.width;
  private float sh = Screen.height;
  private bool floating = false;
  private bool success = false;
  private string buttonInf;
  /// <summary>
  /// ready means the current drag has already played the charge sound and sent Ready; pressed means
  /// Fire1 went down on the play area; buttondelay means a release has started the 0.2 second
  /// button wait.
  /// </summary>
  private bool ready = false, pressed = false, buttondelay = false;
  private float buttontimeflow =0;
  private float bufferdeltatime;
  private float nx = 0;
  private float ny = 0;
  private float radius = 0;
  private float distance = 0;
  private float inputboundary = 0;
  private float rad=0;
  private float deg;
  private int fullchargeindex = 0;
  private float guitimeflow = 0;
  
  /// <summary>
  /// Places every GUITexture as a share of the screen and resets all play state; the stage itself
  /// stays hidden until Activation runs.
  /// </summary>
  void Start () {

    disable.pixelInset = new Rect(sw*0/100, sh*-1/100, sw*101/100, sh*101/100);
    playerfloor.pixelInset = new Rect(sw*4/100, sh*12.5f/100, sw*16/100, sh*12/100);
    player.pixelInset = new Rect(sw*4.5f/100, sh*20/100, sw*15.5f/100, sh*25/100);
    buttonmenu.pixelInset = new Rect(sw * 84/100, sh * 91/100, sw * 15/100, sh * 8/100);
    buttonreplay.pixelInset = new Rect(sw * 77/100, sh * 91/100, sw * 6/100, sh * 8/100);
    buttonchangec.pixelInset = new Rect(sw * 1/100, sh * 91/100, sw * 6/100, sh * 8/100);
    backbubble00.pixelInset = new Rect(sw*25/100, sh*18/100, sw*5/100,sh*7/100);
    backbubble01.pixelInset = new Rect(sw*90/100, sh*20/100, sw*4/100, sh*6/100);
    jellyexplain.pixelInset = new Rect(sw*0/100, sh*0/100, sw*100/100, sh*100/100);

    for (int i=0; i<tree.Length; i++) {
      tree[i].pixelInset =  new Rect(sw*55/100, sh*0/100, sw*50/100, sh*95/100);
    }
    // Example: on a 1000 by 600 screen this box is 420 by 390, so the aim radius worked out later
    // is about 286.6 pixels.
    outlx = sw * 42 / 100;
    outly = sh * 65 / 100;
    loaded = false;
	floating = false;
    timeflow = 0;
    postimeflow = 0;
    endingtimeflow = 0;
    power = 3;
    playerposition = 0;
    playerdirection = 2;
    playeracc = 0;
    datapipe.playerx = 19;
    bulletCount = 0;
    guiactive = false;
    extraenermy = 0;
    centerx = 0; 
    centery = 0;
    nx = 0;
    ny = 0;
    radius = 0;
    distance = 0;
    inputboundary = 0;
    rad = 0;
    deg = -1;
    success = false;
    ready = false;
    fullchargeindex = 0;
    guistyle.padding.right = (int)(sw*1f/100);
    guistyle.fontSize = (int)(sh*1.5f/100+sw*1f/100);
    

    // DeActivation also stops the music and clears enemies, so the scene starts empty.
    DeActivation();
    disable.active = false;

    buttonInf = string.Empty;
	buttontimeflow = 0.0f;
	buttondelay = false;
	bufferdeltatime = 0.0f;
  }
  
  void Update() {
    nx = Input.mousePosition.x;
    ny = Input.mousePosition.y;
    
	// During a pause the frame step is zeroed and any charge is dropped, so a drag cannot carry
	// over a pause. The background switches between the 8+stage image while paused and the 5+stage
	// image in play.
	if (datapipe.stop == true) {
	  bufferdeltatime = 0;
      pressed = false;
      loaded = false;
      ready = false;              
      power = 3;
	  audio.Stop();
      if (guiactive == true)
	    GameObject.FindWithTag("BACKGROUND").SendMessage("SetBackground", 8+datapipe.nowstage);
	} else { 
	  bufferdeltatime = Time.deltaTime;
      if (guiactive == true)
	     GameObject.FindWithTag("BACKGROUND").SendMessage("SetBackground", 5+datapipe.nowstage);
    }

	// The aim centre sits left of and below the player's inset, and both distance and the
	// full-charge glow are measured from it.
	centerx = player.pixelInset.x - sw*15.5f/100;
	centery = player.pixelInset.y - sh*5f/100;

    // A press only counts during play, outside a pause, before the current drag is ready, and
    // while throwing is allowed. Hitting a button records its name instead of aiming, and menu and
    // replay clear the enemies at once.
    if (Input.GetButton("Fire1") && guiactive == true && datapipe.stop == false && ready == false && datapipe.bulletunable == false) {
	      pressed = true;
	      if (buttonmenu.HitTest(Input.mousePosition) && 
	           buttonmenu.active == true && loaded == false) {
	        buttonInf = buttonmenu.name;
	        pressed = false;
	        EnemyAllDie(); 
	      } else if (buttonreplay.HitTest(Input.mousePosition) && 
	                  buttonreplay.active == true && loaded == false) {
	        buttonInf = buttonreplay.name;
	        pressed = false;
	        EnemyAllDie();
	      } else if (buttonchangec.HitTest(Input.mousePosition) && 
	                 buttonchangec.active == true && loaded == false) {            
	        buttonInf = buttonchangec.name;
	        pressed = false;
	      } 
	  }    
	
    // Every release starts the button wait, even when no button was hit; in that case the wait
    // block only clears the fields.
    if (Input.GetMouseButtonUp(0)==true) {           
      if (loaded == true && ready == true) {
      	 ready = false;
           // Only a release outside the dead circle (distance >= radius) with an angle strictly
           // between 0 and 180 degrees throws; anything else just unloads.
           if (radius > distance || deg <= 0 || deg >= 180)  {
             loaded = false;
             } else {
           		 // Force scales with radius over distance and with power/8, normalised by screen
           		 // size. Example: at full power (8) the factor is 1, at the minimum 3 it is 0.375.
           		 datapipe.powerx = nx * radius / distance / 75 * (power / 8f) / sw*250;
           	  	 datapipe.powery = ny * radius / distance / 75 *(power / 8f) / sh*250;
             	 bulletCount++;   
           		 GameObject.FindWithTag("Player").SendMessage("ThrowJelly");  
          }
           power = 3;
           audio.Stop();
           pressed = false;
           buttonInf = string.Empty;
      }
      ready = false;
	  buttondelay = true;
      power = 3; 
    }

	// Runs the remembered button once more than 0.2 seconds of unpaused time have passed since the
	// release. Menu returns to the stage screen, and replay resets the level to 20 bullets and
	// rebuilds it through DeActivation then Activation. Change character hides the play view and
	// hands over to the chooser, which comes back through BackToGame.
	if (buttontimeflow > 0.2f && buttondelay == true) {
	  if (buttonInf == buttonmenu.name) {
	    extraenermy = 0;
		datapipe.enemyenable = true;
		if(datapipe.nowstage == 1) {
		  for (int i=0; i<datapipe.BUBBLE_NUM; i++) {
		     datapipe.bubblemap[i,2] = 0;
		  }
		}
		GameObject.FindWithTag("DIALOG").SendMessage("DataPipeReset");
		GameObject.FindWithTag("DIALOG").SendMessage("DeActivation");
		GameObject.FindWithTag("STAGE").SendMessage("Activation");
		DeActivation();

		if (datapipe.option[1] == 1)
		  audio.PlayOneShot(buttonclick);
	  }  else if (buttonInf == buttonreplay.name) { 
		datapipe.setLevel(datapipe.level);
		datapipe.totalBullet = 20;
		datapipe.totalEnermy = 0;
	    extraenermy = 0;
		DeActivation();
		if (datapipe.option[1] == 1)
		   audio.PlayOneShot(buttonclick);
        Activation();   
	  } else if (buttonInf == buttonchangec.name) {	    
		GameObject.FindWithTag("SOUND" + (datapipe.nowstage+1)).SendMessage("Stop");   
	  	datapipe.enemyenable = false;
	    datapipe.choosing = true;
	    guiactive = false;
		backbubble00.active = false;
	    backbubble01.active = false;
      if (datapipe.nowstage == 0) { 
	    for (int i=0; i<tree.Length; i++) {
	      tree[i].active = false;
	    }
	  }
	  player.active = false;
      playerfloor.active = false;
      buttonchangec.active = false;
      buttonreplay.active = false;
      buttonmenu.active = false;
      audio.Stop();   
      GameObject.FindWithTag("SOUND" + (datapipe.nowstage+1)).SendMessage("Stop");   
      
      if (datapipe.option[1] == 1) 
	    audio.PlayOneShot(buttonclick);
      GameObject.FindWithTag("SETCHARACTER").SendMessage("Activation");
	  }     
		buttonInf = string.Empty;
    	buttontimeflow = 0.0f;
    	buttondelay = false;
    	pressed = false;
	}
    if (buttondelay == true)
      buttontimeflow+=bufferdeltatime;

    if (guiactive == true && loaded == false) {
      GameObject.FindWithTag("Player").SendMessage("Idle");
    }

    // Aiming runs only with no button pending, the button held, no throw in flight and play
    // active.
    if (buttonInf == string.Empty && pressed == true && bulletCount==0 && guiactive) {      
      // The dead circle around the player: its radius is half the diagonal of the outlx by outly
      // box.
      radius = Mathf.Sqrt(Mathf.Pow(outlx/2, 2) + Mathf.Pow(outly/2, 2)); 
      distance = Mathf.Sqrt(Mathf.Pow(nx-centerx,2) + Mathf.Pow(ny-centery,2));
      inputboundary = Mathf.Sqrt(Mathf.Pow(nx,2) + Mathf.Pow(ny,2));
      // Atan2 takes nx first, so the angle is measured from straight up toward the right; a point
      // with nx equal to ny gives 45 degrees.
      rad = Mathf.Atan2(nx, ny);
      deg = 57.29578f*rad;
	  // Power scales with distance from the screen origin, not from the player. Example: a point
	  // at 2x radius gives (int)(6) = 6; values are capped at 8.
	  power = (int)(inputboundary*3/radius);
      if (power >= 8) {
       	power = 8;
      }
	  postimeflow = 0;

      // The same test as on release: inside the dead circle or outside 0 < deg < 180 unloads.
      if (radius > distance || deg <= 0 || deg >= 180) {
          power = 3;
          loaded = false;
		  audio.Stop();
          buttonInf = string.Empty;
      } else {
	    // The charge sound and the Ready message fire once per drag, because ready stays set until
	    // the release.
	    if (ready == false) {
	    	if (datapipe.option[1] == 1)
             audio.PlayOneShot(gage);
            loaded = true;
		    ready = true;
	        GameObject.FindWithTag("Player").SendMessage("Ready");
         }
      }
      datapipe.power = power;
     } else if (pressed == false && bulletCount==0) {
       loaded = false;
    }


    // The bob is a four-phase state machine stepped every 0.04 seconds while idle. Direction 2
    // waits five steps, 1 moves position from 0 to 45 while playeracc falls 0.3 a step, -2 waits
    // five steps, and -1 moves from 45 back to 0 while playeracc rises again. The offset position
    // plus playeracc therefore changes by 0.7 percent of screen height per step and returns to
    // zero.
    if (postimeflow > 0.04f && loaded == false && guiactive == true) {
      if (playerdirection == -1) {
          playerposition--;
          playeracc+=0.3f;
          if (playerposition == 0) {
              playerdirection = 2;
              playerposition = 0;
          }
      } else if (playerdirection == 1) {
           playerposition++;
           playeracc-=0.3f;
           if (playerposition == 45) {
              playerdirection = -2;
              playerposition = 40;
           }
      } else if (playerdirection == -2) {
           playerposition--;
           if (playerposition == 35) {
              playerdirection = -1;
              playerposition = 45;
           }
      } else if (playerdirection == 2) {
          playerposition++;
          if (playerposition == 5) {
              playerdirection = 1;
              playerposition = 0;
          }
      }
      postimeflow = 0;
    }

    // While fully charged, the full-charge frame cycles 0, 1, 2 every 0.2 seconds.
    if (power >= 8 && timeflow > 0.2f) {
      timeflow = 0;
      fullchargeindex++;
      if (fullchargeindex >= 3) fullchargeindex = 0;
    }

    // Only the two moving phases update the insets, so during the waits the player holds its last
    // spot.
    if (playerdirection == -1 || playerdirection ==1) {
      datapipe.playery = 19 + playerposition;
      playerfloor.pixelInset = new Rect(sw*4/100, sh*12.5f/100 + (sh*(playerposition+playeracc))/100, sw*16/100, sh*12/100);
      player.pixelInset =  new Rect(sw*4.5f/100, sh*20/100 + (sh*(playerposition+playeracc))/100, sw*15.5f/100, sh*25/100);
    }

  	// A win needs the enemy count below zero with bullets left, and a loss needs enemies remaining
  	// with no bullets. The time in either state adds up across frames and is only cleared when the
  	// result is acted on after 0.5 seconds.
  	if (disable.active == false) {
		if (datapipe.totalEnermy < 0 && datapipe.totalBullet >= 0) {
  		  endingtimeflow+=bufferdeltatime;
  	      success = true;
  		} else if (datapipe.totalEnermy >= 0 && datapipe.totalBullet <= 0) {   
          endingtimeflow+=bufferdeltatime;
  	      success = false;
  		} else
	      success = false;
	}
	
    if (disable.active == false && endingtimeflow >= 0.5f) {
      GameObject.FindWithTag("SOUND" + (datapipe.nowstage+1)).SendMessage("Stop");

  	  if (success == true) {
         endingtimeflow = 0;      
         guiactive = false;
         disable.active = true;  
		 EnemyAllDie();
                  
         // Grades by bullets left: 12 or more gives 3, 6 to 11 gives 2, and fewer than 6 gives 1.
         if (datapipe.totalBullet >= 12)
            GameObject.FindWithTag("DIALOG").SendMessage("Success", 3);

         else if(datapipe.totalBullet < 12 && datapipe.totalBullet >= 6)
            GameObject.FindWithTag("DIALOG").SendMessage("Success", 2);

         else if(datapipe.totalBullet < 6)
            GameObject.FindWithTag("DIALOG").SendMessage("Success", 1);         
           
         // level is read as 1-based elsewhere (leveltex uses level-1), so stages[nowstage, level]
         // is the following level's entry, and a -1 there becomes 0. After level 5 on stages 0 and
         // 1, the next stage's first entry is opened the same way, and only then does play move to
         // that stage at level 0.
         if (datapipe.level < 5 && datapipe.stages[datapipe.nowstage,datapipe.level] == -1)
         	datapipe.stages[datapipe.nowstage,datapipe.level] = 0;
         else if (datapipe.level >= 5 && datapipe.nowstage < 2) {
			if (datapipe.stages[datapipe.nowstage+1, 0] == -1) {
		       datapipe.stages[datapipe.nowstage+1, 0] = 0;
		       datapipe.nowstage++;
		       datapipe.level = 0;  	
			}
		 }
         GameObject.FindWithTag("CONNECTION").SendMessage("WriteLevels");
         GameObject.FindWithTag("STAGE").SendMessage("showGrades");
         extraenermy = 0;

  	  } else if (success == false) {
  	    endingtimeflow = 0;        
       
         // The loss is only declared when bulletCount is also zero; otherwise the timer restarts
         // and the check repeats.
         if (datapipe.totalBullet == 0 && bulletCount==0) {
 		    disable.active = true;    
		    guiactive = false;
  		    extraenermy = 0;
         	GameObject.FindWithTag("DIALOG").SendMessage("Fail");
			EnemyAllDie();
  		 }
      }
    }
    timeflow+=bufferdeltatime;   
    if (floating == true) postimeflow+=bufferdeltatime;   
    // The explanation overlay counts real frame time, so it still closes during a pause; after 1.5
    // seconds it turns play input on.
    if (jellyexplain.active == true) {     
      if (guitimeflow > 1.5f) {
      	guitimeflow = 0;
      	jellyexplain.active = false;
      	guiactive = true;
      }
      guitimeflow+=Time.deltaTime;
    }
	// On stage 0, each tree k from 0 to 4 drives tree[k+1]. At zero damage it shows treetex[2k+1]
	// and drops its enemies; otherwise it shows treetex[2k]. This runs every frame, so
	// EnemyLineDie is called again on each frame for a broken tree.
	if (datapipe.nowstage == 0) {
	   if (datapipe.treedamage[0] <= 0) {
	     tree[1].texture = treetex[1];
		 EnemyLineDie(0);
       } else 
	     tree[1].texture = treetex[0];

	  if (datapipe.treedamage[1] <= 0) {
	     tree[2].texture = treetex[3];
		 EnemyLineDie(1);
       } else 
	     tree[2].texture = treetex[2];

   	  if (datapipe.treedamage[2] <= 0) {
	     tree[3].texture = treetex[5];
		 EnemyLineDie(2);
       } else 
	     tree[3].texture = treetex[4];

	  if (datapipe.treedamage[3] <= 0) {
	     tree[4].texture = treetex[7];
		 EnemyLineDie(3);
       } else 
	     tree[4].texture = treetex[6];

   	  if (datapipe.treedamage[4] <= 0) {
	     tree[5].texture = treetex[9];
		 EnemyLineDie(4);
       } else 
	     tree[5].texture = treetex[8]; 
	}
  }

  /// <summary>
  /// Hides the play view, stops the music, clears enemies and resets the pause flag.
  /// </summary>
  void DeActivation () {
   	audio.Stop();
	backbubble00.active = false;
    backbubble01.active = false;

	GameObject.FindWithTag("SOUND" + (datapipe.nowstage+1)).SendMessage("Stop");   
    EnemyAllDie();    
    enemyinc.state = "die"; 
    backbubble00.active = false;
    backbubble01.active = false;

    datapipe.stop = false;
    playerfloor.active = false;
    player.active = false;
    buttonmenu.active = false;
    buttonreplay.active = false;
    for (int i=0; i<tree.Length; i++) {
      tree[i].active = false;
    }
    buttonchangec.active = false;
    guiactive = false;
    guitimeflow = 0;
    disable.active = false;
    jellyexplain.active = false;
  }

  /// <summary>
  /// Builds a round: one enemy from each prefab, the level data, music when option[0] is 1, the
  /// player at its base position, and the stage decor (trees on stage 0, bubbles on stage 1, four
  /// moss on stage 2). It ends with guiactive false and the explanation shown, so input opens 1.5
  /// seconds later from Update.
  /// </summary>
  void Activation () {
    extraenermy = 0;
    Instantiate(enermy01);
    Instantiate(enermy02);
    Instantiate(enermy03);
    Instantiate(enermy04);
    datapipe.setLevel(datapipe.level);    
    
    if (datapipe.option[0] == 1)
      GameObject.FindWithTag("SOUND" + (datapipe.nowstage+1)).SendMessage("Play");
    GameObject.FindWithTag("BACKGROUND").SendMessage("SetBackground", 5+datapipe.nowstage);
    guiactive = true;
    floating = true;
    postimeflow = 0;
    playerdirection = 2;
    playerposition = 0;
    playeracc = 0;
    playerfloor.pixelInset = new Rect(sw*4/100, sh*12.5f/100, sw*16/100, sh*12/100);
    player.pixelInset =  new Rect(sw*4.5f/100, sh*20/100, sw*15.5f/100, sh*25/100);
    playerfloor.active = true;
    player.active = true;
    GameObject.FindWithTag("Player").SendMessage("Start");    
    buttonmenu.active = true;
    buttonreplay.active = true;
    buttonchangec.active = true;
    jellyexplain.active = false;
  	playerfloor.texture = floortex[datapipe.nowstage];

    if (datapipe.nowstage == 0) {
      for (int i=0; i<tree.Length; i++) {
        tree[i].active = true;
      }
    } else if (datapipe.nowstage == 1) {
      backbubble00.active = true;
      backbubble01.active = true;
    } else if (datapipe.nowstage == 2) {
      Instantiate(moss);
      Instantiate(moss);
      Instantiate(moss);
      Instantiate(moss);
    }
    guiactive = false;
    jellyexplain.active = true;
  }

  /// <summary>
  /// Spawns one more enemy of the named kind while the extra count stays within level/2*2. With
  /// integer division this allows 0 at level 1, 2 at levels 2 and 3, and 4 at levels 4 and 5. The
  /// count rises even when the spawn is refused, and the name is matched by containment against the
  /// four prefab names in order.
  /// </summary>
  void InstEnermy(string enermyName) {
    extraenermy++;
    if (extraenermy <= datapipe.level/2 * 2) {
      if (enermyName.Contains(enermy01.name))
         Instantiate(enermy01);
      else if (enermyName.Contains(enermy02.name))
         Instantiate(enermy02);
      else if (enermyName.Contains(enermy03.name))
         Instantiate(enermy03);
      else if (enermyName.Contains(enermy04.name))
         Instantiate(enermy04);
    }
  }
 
  /// <summary>
  /// During play, draws the bullet count and the level image, indexed level-1+stage*5 (stage 1,
  /// level 2 uses index 6). It also draws the aim guide while a loaded drag is held.
  /// </summary>
  void OnGUI ()
  {  
   if (guiactive == true) {
    GUI.Label(new Rect(sw * 8/100, sh * 1/100, sw * 10/100, sh * 8/100), datapipe.totalBullet.ToString(), guistyle);
    GUI.DrawTexture(new Rect(sw * 79/100, sh * 87/100, sw * 20/100, sh * 12/100), leveltex[datapipe.level-1+(datapipe.nowstage*5)]);

      if (pressed == true && loaded == true && bulletCount==0) {
        int[] arrowIndex;
        // Power 4 to 8 lights two to six of the six segments; any other value, including 3 and
        // below, lights only the first.
        switch (power) {
          case 4:
            arrowIndex = new int[6]{1,1,0,0,0,0};
            break;
          case 5:
            arrowIndex = new int[6]{1,1,1,0,0,0};
            break;
          case 6:
            arrowIndex = new int[6]{1,1,1,1,0,0};
            break;
          case 7:
            arrowIndex = new int[6]{1,1,1,1,1,0};
            break;
          case 8:
            arrowIndex = new int[6]{1,1,1,1,1,1};
            break;
          default:
            arrowIndex = new int[6]{1,0,0,0,0,0};
            break;        
        }
        if (deg > 0 && deg < 180 && distance > radius) {
          // The six segments are spaced along the ray from the origin toward the touch at equal
          // fractions of radius over six; the y values are flipped because GUI coordinates run
          // top-down.
          float ratio = radius / (inputboundary*6);
          GUI.DrawTexture(new Rect(nx*0*ratio-centerx, sh-ny*0*ratio-centery-sh*0.1f, sw * 5/100, sh * 7.5f/100), controllerbodytex[0+arrowIndex[0]]);
          GUI.DrawTexture(new Rect(nx*1*ratio-centerx, sh-ny*1*ratio-centery-sh*0.1f, sw * 5/100, sh * 7.5f/100), controllerbodytex[2+arrowIndex[1]]);
          GUI.DrawTexture(new Rect(nx*2*ratio-centerx, sh-ny*2*ratio-centery-sh*0.1f, sw * 5/100, sh * 7.5f/100), controllerbodytex[4+arrowIndex[2]]);
          GUI.DrawTexture(new Rect(nx*3*ratio-centerx, sh-ny*3*ratio-centery-sh*0.1f, sw * 5/100, sh * 7.5f/100), controllerbodytex[6+arrowIndex[3]]);
          GUI.DrawTexture(new Rect(nx*4*ratio-centerx, sh-ny*4*ratio-centery-sh*0.1f, sw * 5/100, sh * 7.5f/100), controllerbodytex[8+arrowIndex[4]]);
          // The arrow head picks a pair of textures for each 10 degrees and uses the second of the
          // pair when lit; 45 degrees at full power gives 4*2+1 = 9.
          GUI.DrawTexture(new Rect(nx*5.5f*ratio-centerx-sw*0.02f, sh-ny*5.5f*ratio-centery-sh*0.13f, sw * 8/100, sh * 12f/100), controllerarrowtex[(int)(deg/10)*2+arrowIndex[5]]);
          if (power >= 8) {
            GUI.DrawTexture(new Rect(nx*5.5f*radius/(distance*6)-centerx-sw*0.035f, sh-ny*5.5f*radius/(distance*6)-centery-sh*0.15f, sw * 12/100, sh * 16f/100), fullchargetex[fullchargeindex]);
          }
        } else {
        	  // A drag outside the valid area silences the charge sound.
        	  audio.Stop();
        }
      }
    }
  }

  void LoadedFalse () {
      loaded = false;
  }

  IEnumerator Timedelay() {
     yield return new WaitForSeconds(1);
  }

  /// <summary>
  /// For every map cell holding enemy kind 1 to 4, sends AllDie to that kind's ENEMY tag, once per
  /// cell. It then clears the stage 1 bubble flags or the stage 2 moss slots.
  /// </summary>
  void EnemyAllDie() {
    for (int i=0; i<datapipe.MAP_SIZE; i++) {
      for (int j=0; j<datapipe.MAP_SIZE; j++) {
        if(datapipe.enermymap[i, j] > 0 && datapipe.enermymap[i, j] <= 4) {
          GameObject.FindWithTag("ENEMY" + datapipe.enermymap[i, j]).SendMessage("AllDie");
        }
      }
    }
    
     if(datapipe.nowstage == 1) {
      for (int i=0; i<datapipe.BUBBLE_NUM; i++) {
        datapipe.bubblemap[i, 2] = 0;
      }
    } else if (datapipe.nowstage == 2) {
      for (int i=0; i<4; i++) {
        datapipe.mossmap[i] = 0;
      }
    }
  }

  /// <summary>
  /// Cell i of the 25-cell tree map is enermymap[i % 5, i / 5], so i = 7 is [2, 1]. A live enemy on
  /// a cell of this tree spawns two boughs and is sent Die, and every cell of the tree is set to -1
  /// so later frames skip it.
  /// </summary>
  void EnemyLineDie(int index) {   
    for (int i=0; i<25; i++) {
      if (datapipe.treemap[i] == index) {

    	   if (datapipe.enermymap[i % 5, i / 5] > 0 && datapipe.enermymap[i % 5,i / 5] < 5) {
	    	    fallingtree.hitted = true;
	           Instantiate(bough);
		       Instantiate(bough);	
             GameObject.FindWithTag("ENEMY"+datapipe.enermymap[i % 5,i / 5]).SendMessage("Die");
           }
	       datapipe.enermymap[i % 5, i / 5] = -1;
	  }
    }
  }

  /// <summary>
  /// Restores the play view after the character chooser and restarts the music; enemies and
  /// counters are left as they were.
  /// </summary>
  void BackToGame () {
    datapipe.enemyenable = true;
    datapipe.choosing = false;   
    guiactive = true;
    if (datapipe.nowstage == 0) {
      for (int i=0; i<tree.Length; i++) {
        tree[i].active = true;
      }
    } else if (datapipe.nowstage == 1) {
      backbubble00.active = true;
      backbubble01.active = true;    
    }
    player.active = true;
    playerfloor.active = true;
    buttonchangec.active = true;
    buttonreplay.active = true;
    buttonmenu.active = true;
    if (datapipe.option[0] == 1)
      GameObject.FindWithTag("SOUND" + (datapipe.nowstage+1)).SendMessage("Play");
  } 

}
