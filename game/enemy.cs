/*
 * Runs one enemy on a grid shared through datapipe.enermymap. It claims a free cell and animates
 * through texture arrays chosen by a string state. Each frame it tests whether the player's bullet
 * at bpx/bpy, or for character 2 any bullet in cbp, lies in its rectangle. A hit starts a timed
 * sequence that ends by taking one bubble point or subtracting damage from hp. Below zero hp it
 * falls; after 1.5 s it asks GAME for a replacement, lowers totalEnermy and, by type, spawns two
 * enemy03prime objects or sends Explosion to neighbours.
 */
using UnityEngine;
using System.Collections;

public class enemy : MonoBehaviour {
	
	public AudioClip collision;
	public AudioClip explode;
	public AudioClip hit;
	public GameObject modelenemy;
	public GUIStyle guistyle;
	public GUITexture enemyobj;
	public static bool dest = false;
	public Texture[] start;
	public Texture[] idle;
	public Texture[] frus;
	public Texture[] fall;
	public Texture[] rurutex;
	public Texture[] bandagetex;
	public Texture[] chittex;
	public Texture[] rurustate;
	public Texture[] enemy4tex; 
	public Texture shieldtex;
	public int enermyType;
	public GameObject hittedanima;
	public GameObject bubble;
	public GameObject enemy03prime;
	
	private float sw = Screen.width;
	private float sh = Screen.height;
	private int textureindex;
	private float timeflow;
	private float falltimeflow;
	private float hittedtimeflow;
	private string state;
	private int randomX;
	private int randomY;
	private bool hitted;
	/// <summary>
	/// Eight (dx, dy) pairs, read two at a time, covering the cells around this one.
	/// </summary>
	private int[] positionmap = {-1,-1,-1,0,-1,1,0,-1,0,1,1,-1,1,0,1,1};
	private float px;
	private float py;
	private float bubblehp;
	private int bubblenumber;
	private float hp;
	private float firsthp;
	private float damage;
	private float damageposition;
	private bool sendExtra;
	/// <summary>
	/// 20 means no character-1 hit has been recorded; otherwise it holds datapipe.totalBullet at
	/// that hit.
	/// </summary>
	private int ruruturn; 
	private float frametime;
	private bool exploded;
	
	// Use this for initialization
	void Start () {
		
		timeflow = 0;
		falltimeflow = 0;
		hittedtimeflow = 0;
		textureindex = 0;
		state = "start";
		hitted = false;
		
		Timedelay();
		
		// Integer Random.Range excludes the upper bound, so cells run 0 to MAP_SIZE-1. The loop
		// ends only on a cell holding 0, so at least one cell must be free.
		randomX = Random.Range(0,datapipe.MAP_SIZE);
		randomY = Random.Range(0,datapipe.MAP_SIZE);
		while(datapipe.enermymap[randomX,randomY] != 0)
		{
		randomX = Random.Range(0,datapipe.MAP_SIZE);
		randomY = Random.Range(0,datapipe.MAP_SIZE);
		}
		datapipe.enermymap[randomX,randomY] = enermyType;
		// Column 2 gives x at 60 + 15 = 75% of the width; each cell is 7.5% wide and 10.5% tall,
		// matching the rect set below.
		px = sw*(60+randomX*7.5f)/100f;
		py = sh*(38+randomY*10.5f)/100f;
		if(datapipe.nowstage ==1){
			bubblenumber = datapipe.AddBubbleInset(px-sw*3/300, py-sh*4.5f/300);
			Instantiate(bubble);
			bubblehp = 2f;
		}else{
			bubblehp = -1f;
			bubblenumber = -1;
		}
		
		frametime = 0.2f + Random.Range(0,10)/30f;
		
		// hp is 100, 150 from level 3 and 200 from level 5; firsthp keeps it for the health bands.
		hp = 100;
		if(datapipe.level>=3){
			hp = 150;
		}
		if(datapipe.level>=5){
			hp = 200;
		}
		
		firsthp = hp;
		damage = 0;
		damageposition = 0;
		enemyobj.guiTexture.pixelInset = new Rect(px,py,sw*7.5f/100f,sh*10.5f/100f);
		guistyle.fontSize = (int)((sh *sw)/20000f);
		sendExtra = false;
		ruruturn = 20;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(datapipe.enemyenable)
		{
			enemyobj.guiTexture.active = true;
		}else
		{
			enemyobj.guiTexture.active = false;
		}

		//change texture
		if(timeflow>frametime)
		{
			// start plays once: the tick that wraps switches to idle but still shows start[0].
			if(state == "start")
			{
				if(textureindex >= start.Length)
				{
					textureindex = 0;
					state = "idle";
				}
				enemyobj.guiTexture.texture = start[textureindex++];
			}
			else if(state == "idle")
			{
				if(textureindex >= idle.Length)
				{
					textureindex = 0;
				}
				enemyobj.guiTexture.texture = idle[textureindex++];
			}else if(state == "frus")
			{
				if(textureindex >= frus.Length)
				{
					textureindex = 0;
				}
				enemyobj.guiTexture.texture = frus[textureindex++];
			}else if(state == "fall")
			{
				if(textureindex < fall.Length)
				{
					enemyobj.guiTexture.texture = fall[textureindex++];
				}
			}else if(state == "ruru")
			{
				if(textureindex >= rurutex.Length)
				{
					textureindex = 0;
				}
				enemyobj.guiTexture.texture = rurutex[textureindex++];
			}else if(state == "bandage")
			{
				if(textureindex >= bandagetex.Length)
				{
					textureindex = 0;
				}
				enemyobj.guiTexture.texture = bandagetex[textureindex++];
			}
			else if(state == "enemy4")
			{
				if(textureindex >= frus.Length )
				{
					textureindex = 0;
					state = "idle";
					hp -= damage;
				}
				enemyobj.guiTexture.texture = frus[textureindex++];
			}
			timeflow = 0;
		
		}
		
		if(datapipe.bulletunable)
		{
			// With a bubble up the target box is 10%×13% of the screen and plays the hit sound;
			// without one it is 8%×10%. Both extend right and up from the inset origin.
			if(bubblehp>0){
				if(enemyobj.guiTexture.pixelInset.x <= datapipe.bpx){
				if(enemyobj.guiTexture.pixelInset.x+sw*10/100f  > datapipe.bpx){
	
				if(enemyobj.guiTexture.pixelInset.y <= datapipe.bpy)	
				{
				if(enemyobj.guiTexture.pixelInset.y+sh*13/100f  > datapipe.bpy )
				{
					if(!hitted && state != "fall")
					{
					hitted = true;
					hittedtimeflow = 0;
					if(datapipe.option[1] == 1)
					{		
					audio.PlayOneShot(hit);
					}
					Instantiate(hittedanima);
					}
				}
				}
				}
				}
			}else{
	
				if(enemyobj.guiTexture.pixelInset.x <= datapipe.bpx){
				if(enemyobj.guiTexture.pixelInset.x+sw*8/100f  > datapipe.bpx){
	
				if(enemyobj.guiTexture.pixelInset.y <= datapipe.bpy)	
				{
				if(enemyobj.guiTexture.pixelInset.y+sh*10/100f  > datapipe.bpy )
				{
					if(!hitted && state != "fall")
					{
					hitted = true;
					hittedtimeflow = 0;
					if(datapipe.option[1] == 1)
					{		
					audio.PlayOneShot(collision);
					}
					
					Instantiate(hittedanima);
					}
				}
				}
				}
				}
			}
			
			// cbp[i,0] and [i,1] hold each extra bullet's position. [i,2] is 0 while it can hit
			// and is set to 1 after hitting, and 2 skips it.
			for(int i=0;i<3 && datapipe.character == 2;i++)
			{
			
				if(datapipe.cbp[i,2] != 2){
				if(enemyobj.guiTexture.pixelInset.x <= datapipe.cbp[i,0]){
				if(enemyobj.guiTexture.pixelInset.x+sw*8/100f  > datapipe.cbp[i,0]){
	
				if(enemyobj.guiTexture.pixelInset.y <= datapipe.cbp[i,1])	
				{
				if(enemyobj.guiTexture.pixelInset.y+sh*10/100f  > datapipe.cbp[i,1] )
				{
					if(!hitted && state != "fall" && datapipe.cbp[i,2]==0)
					{
						datapipe.cbp[i,2] = 1;
						hitted = true;
						hittedtimeflow = 0;
						if(datapipe.option[1] == 1)
						{
							if(bubblehp > 0)
							{
								audio.PlayOneShot(hit);
							}else
							{
								audio.PlayOneShot(collision);
							}
						}
						Instantiate(hittedanima);
					}
				}
				}
				}
				}
				}
			}
		}
		if(hitted)
		{
			// Damage counts only once the bubble is gone. Power 5 gives 40, times 1.3 for
			// character 0 is 52, and a type-2 enemy takes 0.7 of that, 36.4.
			damage = datapipe.power * 8;
			if(bubblehp < 0){
				if(datapipe.character == 0)
				{
					damage *= 1.3f;
				}else if(datapipe.character == 1){
					ruruturn = datapipe.totalBullet;
					damage *= 0.7f;
				}else if(datapipe.character == 2){
					damage *= 0.7f;
				}else if(datapipe.character == 3){
					damage *= 2.5f;
				}
				if(enermyType == 2)
				{
					damage *= 0.7f;
				}
			}
			// damageposition advances once per tick over 0.01 s. On the 26th step it passes 25,
			// wraps to 0, clears hitted and applies the hit, so each hit lands once at the end.
			if(hittedtimeflow>0.01f)
			{
				damageposition += 1;
				hittedtimeflow = 0;
				if( damageposition> 25)
				{
		 			hitted = false;
					damageposition = 0;
				}
				if(damageposition == 0)
				{
					if(bubblehp > 0){
						bubblehp--;
					}else{
						hp -= damage;
					}
				}
				if(bubblehp <=0 && bubblenumber != -1) {
					datapipe.bubblemap[bubblenumber,2] = 3;
					bubblenumber = -1;
					bubblehp = -1f;
				}
			}
		}
		
		// Stays in ruru while fewer than 4 bullets are spent since a character-1 hit: ruruturn 15
		// and totalBullet 13 give 2. The 25 extra damage is guarded by a per-type flag in
		// datapipe.
		if(ruruturn - datapipe.totalBullet <4  && ruruturn != 20)
		{
			state = "ruru";
			if(!datapipe.rurudamaged[enermyType - 1]) {
				datapipe.rurudamaged[enermyType - 1] = true;
				hp-=25;
			}
		}else if(state == "ruru")
		{
			state = "idle";
		}
		
		// The cell is freed at once so another enemy can take it while this one falls; the block
		// repeats every frame until Destroy.
		if(hp < 0)
		{
			datapipe.enermymap[randomX,randomY] = 0;
			state = "fall";
			if(!datapipe.stop)
			{
				if(datapipe.option[1] == 1 && !exploded)
				{
					exploded = true;
					audio.PlayOneShot(explode);
				}
				if(datapipe.option[2]==1)
				{
				Instantiate(modelenemy);
				datapipe.stop = true;
				}
			}
			falltimeflow += Time.deltaTime;
			if(falltimeflow > 1.5f){
				
				if(!sendExtra){
					GameObject.FindWithTag("GAME").SendMessage("InstEnermy",enemyobj.guiTexture.name);
					sendExtra = true;
					textureindex = 0;
					datapipe.totalEnermy --;
					// incmap gets the cell and two cleared slots in the layout enemyinc.Start
					// reads, the cell is marked 5, and the count rises by 2 for the two halves.
					if(enermyType == 3)
					{
						datapipe.incmap[0] = randomX;
						datapipe.incmap[1] = randomY;
						datapipe.incmap[2] = 0;
						datapipe.incmap[3] = 0;
						datapipe.totalEnermy +=2;
						datapipe.enermymap[randomX,randomY] = 5;
						Instantiate(enemy03prime);
						Instantiate(enemy03prime);
					}else if(enermyType == 4)
					{
						// In-map neighbours holding 1 to 5 get Explosion through the object tagged
						// ENEMY plus that value, so value 3 uses ENEMY3.
						for(int i =0;i<positionmap.Length;i+=2)
						{
							int a = randomX+positionmap[i];
							int b = randomY+positionmap[i+1];
							if(a>=0&&a<datapipe.MAP_SIZE&&b>=0&&b<datapipe.MAP_SIZE&&(datapipe.enermymap[a,b] >0&&datapipe.enermymap[a,b] <=5))
							{
								GameObject.FindWithTag("ENEMY"+datapipe.enermymap[a,b]).SendMessage("Explosion");
							}
						}
					}
				}
				
				audio.Stop();
				Destroy(gameObject);
			}
		}
		
		
		// Outside the scripted states hp picks the look: with firsthp 200, hp 40 is bandage, 80 is
		// frus and 120 idle.
		if(state != "ruru" && state != "fall" && state != "start" && state != "enemy4")
		{
			if(hp >= 0 && hp < firsthp/4f)
			{
				//change  optical texture
				state = "bandage";
			}else if(hp >= firsthp/4f && hp <firsthp/2f)
			{
				state = "frus";
			}
			else
			{
				state = "idle";
			}
		}
		
		
		timeflow += Time.deltaTime;
		hittedtimeflow += Time.deltaTime;
	}
	
	void Die(){
		hp = -1;
	}
	
	/// <summary>
	/// A neighbour's explosion costs a bubble point first; otherwise it starts the enemy4
	/// animation, which applies damage when it ends.
	/// </summary>
	void Explosion()
	{
		if(bubblehp>0){
			bubblehp--;
		}else
		{
		state = "enemy4";
		textureindex = 0;
		}
	}
	
	void OnGUI(){
		if(hitted && enermyType == 2 && bubblehp < 0)
		{
			GUI.DrawTexture(new Rect(px,sh-py-sh*10.5f/100f,sw*7.5f/100f,sh*10.5f/100f),shieldtex);
		}
		if(state == "ruru" && game.guiactive)
		{
			GUI.DrawTexture(new Rect(px-sw*2/100,sh-py-sh*15/100,sw*12/100,sh*8/100),rurustate[textureindex%rurutex.Length]);
		}else if(state == "enemy4")
		{
			GUI.DrawTexture(new Rect(px,sh-py-sh*10.5f/100f,sw*7.5f/100f,sh*10.5f/100f),enemy4tex[textureindex%4]);
		}
	}
	
	/// <summary>
	/// Frees the cell and removes the enemy without the fall, the replacement request or a
	/// totalEnermy change.
	/// </summary>
	void AllDie()
	{
		audio.Stop();	
		datapipe.enermymap[randomX,randomY] = 0;
		Destroy(gameObject);
	}
	
	 IEnumerator Timedelay () {
		yield return new WaitForSeconds (1);

	}
}
