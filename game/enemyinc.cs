/*
 * Runs one of the two halves left in a cell after a type-3 enemy falls. The halves coordinate
 * through datapipe.incmap: [0] and [1] give the cell, and [2] and [3] mark which slots are taken.
 * Start claims a slot, or removes an extra instance if both are taken. Update animates and tests
 * bullets like enemy with a smaller box and no bubble. It applies damage at the end of each hit
 * sequence, starting from 80 hp.
 */
using UnityEngine;
using System.Collections;

public class enemyinc : MonoBehaviour {
	public GameObject hittedanima;
	public GUITexture enemyobj;
	public Texture[] idle;
	public Texture[] frus;

	private float sw = Screen.width;
	private float sh = Screen.height;

	private int textureindex;
	private float timeflow;
	private float falltimeflow;
	private float hittedtimeflow;
	/// <summary>
	/// state is static, so a hit on one half switches the animation state read by every instance.
	/// </summary>
	public static string state;
	private int randomX;
	private int randomY;
	private bool hitted;
	private float px;
	private float py;
	private float hp;
	private float damage;
	private float damageposition;
	private bool sendExtra;
	private int incnum;
	private float frametime;
	
	// Use this for initialization
	void Start () {
		
		timeflow = 0;
		falltimeflow = 0;
		hittedtimeflow = 0;
		textureindex = 0;
		state = "idle";
		hitted = false;
		
		Timedelay();
		incnum = 0;
		randomX = datapipe.incmap[0];
		randomY = datapipe.incmap[1];
		px = sw*(60+randomX*7.5f)/100f;
		py = sh*(38+randomY*10.5f)/100f;
		
		frametime = 0.2f + Random.Range(0,10)/30f;
		
		// The first instance sees 0,0 and takes slot 2 with incnum 0, and the second sees 1,0 and
		// takes slot 3 with incnum 1. Any later instance lowers totalEnermy and is destroyed.
		if(datapipe.incmap[2] == 0 && datapipe.incmap[3] == 0)
		{
			datapipe.incmap[2] = 1 ;
			incnum = 0;
		}else if(datapipe.incmap[2] == 1 && datapipe.incmap[3] == 0)
		{
			datapipe.incmap[3] = 1 ;
			incnum = 1;
		}else
		{
			if(!sendExtra)
			{
				sendExtra = true;
				datapipe.totalEnermy --;
				textureindex = 0;
			}
			datapipe.enermymap[randomX,randomY] = 0;
			Destroy(gameObject);
		}
				
		// The second half sits 3.75% of the width to the right; both are raised 2% and sized
		// 5%×7%, which the hit boxes reuse.
		enemyobj.guiTexture.pixelInset = new Rect(px+incnum*sw*3.75f/100f,py+sh*2/100f,sw*5/100f,sh*7/100f);
		hp = 80;
		damage = 0;
		damageposition = 0;
		sendExtra = false;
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
			if(state == "idle")
			{
				if(textureindex >= idle.Length)
				{
					textureindex = 0;
				}
				enemyobj.guiTexture.texture = idle[textureindex++];
			}else if(state == "frus")
			{
				// The modulo index runs frus through its frames twice, then it returns to idle.
				if(textureindex >= frus.Length*2)
				{
					textureindex = 0;
					state = "idle";
				}
				enemyobj.guiTexture.texture = frus[textureindex++%frus.Length];
				
			}else if(state == "die")
			{
				datapipe.enermymap[randomX,randomY] = 0;
				Destroy(gameObject);
			}
			
			timeflow = 0;
		
		}
		
		if(datapipe.bulletunable)
		{
			if(enemyobj.guiTexture.pixelInset.x <= datapipe.bpx){
				if(enemyobj.guiTexture.pixelInset.x+sw*5/100f  > datapipe.bpx){
	
				if(enemyobj.guiTexture.pixelInset.y <= datapipe.bpy)	
				{
				if(enemyobj.guiTexture.pixelInset.y+sh*7/100f  > datapipe.bpy )
				{
					if(!hitted && state != "fall")
					{
					hitted = true;
					hittedtimeflow = 0;
					Instantiate(hittedanima);
					}
				}
				}
				}
				}
			
			for(int i=0;i<3 && datapipe.character == 2;i++)
			{
				if(enemyobj.guiTexture.pixelInset.x <= datapipe.cbp[i,0]){
					if(enemyobj.guiTexture.pixelInset.x+sw*5/100f  > datapipe.cbp[i,0]){
	
						if(enemyobj.guiTexture.pixelInset.y <= datapipe.cbp[i,1])	
						{
				if(enemyobj.guiTexture.pixelInset.y+sh*7/100f  > datapipe.cbp[i,1] )
				{
					if(!hitted && state != "fall" && datapipe.cbp[i,2]==0)
					{
						datapipe.cbp[i,2] = 1;
						hitted = true;
						hittedtimeflow = 0;
						Instantiate(hittedanima);
					}
				}
						}
						}
				}
				
			}
		
		}
		
		if(hitted)
		{
			state = "frus";
			damage = datapipe.power * 8;
			// Character 0 keeps power × 8, 1 and 2 halve it and 3 doubles it: power 5 gives 40, 20
			// or 80.
			if(datapipe.character == 0)
				{
				}else if(datapipe.character == 1){
					damage *= 0.5f;
				}else if(datapipe.character == 2){
					damage *= 0.5f;
				}else if(datapipe.character == 3){
					damage *= 2;
				}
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
					hp -= damage;
				}
			}
			// Death is checked only while a hit is still playing out, so hp can drop below zero
			// only at that moment. The shared cell is freed once the other half is gone too.
			if(hp < 0)
			{
				// Slot 2 + incnum is this half's and 3 - incnum the other's, so incnum 0 checks
				// slot 3.
				datapipe.incmap[2+incnum] = 0;
				if(datapipe.incmap[3-incnum] == 0)
					datapipe.enermymap[randomX,randomY] = 0;
				
				
				if(!sendExtra){
					sendExtra = true;
					datapipe.totalEnermy --;
					textureindex = 0;
				}
				Destroy(gameObject);
			}
		}
		
		timeflow += Time.deltaTime;
		hittedtimeflow += Time.deltaTime;
	}

	void AllDie()
	{
		datapipe.enermymap[randomX,randomY] = 0;
		Destroy(gameObject);
	}
	
	 IEnumerator Timedelay () {
		yield return new WaitForSeconds (1);

	}
}
