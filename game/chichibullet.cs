/*
 * Moves one of three split shots. Each claims the first free row of datapipe.cbp, which holds x, y
 * and state, and starts at the parent shot's bpx/bpy. Row 0 keeps the upward power, row 1 flies
 * level and row 2 mirrors it downward, all at twice the horizontal power. In state 0 the shot
 * moves straight, and in state 2 it sinks 4 pixels per frame. When all three rows read -1, the
 * flight flag is cleared.
 */
using UnityEngine;

public class chichibullet : MonoBehaviour {
	
	private float xPower; private float yPower;
	private float px; private float py;
	private int cbnumber;
	private float fallingtimeflow;
	private bool sendExtra; //extrabullet reduce
	
	private float sw = Screen.width;
	private float sh = Screen.height;
	
	// Use this for initialization
	void Start () {
		xPower=0; yPower=0;
		px = 0; py = 0;
		cbnumber = 0;
		fallingtimeflow = 0;
		guiTexture.pixelInset = new Rect(datapipe.bpx/100, datapipe.bpy/100, sw*6f/100, sh*8f/100);
		
		xPower *= 0.8f;
		yPower *= 0.8f;
		
		// A row counts as free when its x and y are both -1, as InitCBullet and setLevel leave
		// them.
		if(datapipe.cbp[0,0]==-1 && datapipe.cbp[0,1]==-1){
			datapipe.cbp[0,2] = 0;
			xPower = datapipe.powerx*2;
			yPower = datapipe.powery;
			
			cbnumber = 0;
		} else if(datapipe.cbp[1,0]==-1 && datapipe.cbp[1,1]==-1){
			datapipe.cbp[1,2] = 0;
			xPower = datapipe.powerx*2;
			yPower = 0;
			
			cbnumber = 1;
		} else if(datapipe.cbp[2,0]==-1 && datapipe.cbp[2,1]==-1){
			datapipe.cbp[2,2] = 0;
			xPower = datapipe.powerx*2;
			yPower = -datapipe.powery;
			
			cbnumber = 2;
		}
		// If no row is free, cbnumber stays 0 and row 0's position is overwritten.
		datapipe.cbp[cbnumber, 0] = datapipe.bpx;
		datapipe.cbp[cbnumber, 1] = datapipe.bpy;
		
		sendExtra = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(datapipe.cbp[cbnumber, 2]==0){
			if(!sendExtra){
				// Power is in screen percent per frame and is converted to pixels here. For
				// example, xPower 2 on an 800-pixel-wide screen adds 16 pixels.
				datapipe.cbp[cbnumber, 0] += sw*xPower/100;
				datapipe.cbp[cbnumber, 1] += sh*yPower/100;
				
				guiTexture.pixelInset = new Rect(datapipe.cbp[cbnumber,0]-(sw*(2.5f)/100), datapipe.cbp[cbnumber,1]-(sh*4f/100), sw*6f/100, sh*8f/100);
			}
		} else if(datapipe.cbp[cbnumber, 2]==2){
			datapipe.cbp[cbnumber, 1] -= 4;
			guiTexture.pixelInset = new Rect(datapipe.cbp[cbnumber,0]-(sw*(2.5f)/100), datapipe.cbp[cbnumber,1]-(sh*4f/100), sw*6f/100, sh*8f/100);
		}
		
		// A hit's animation frees the row (-1) when it ends, and that bullet is gone too.
		if(datapipe.cbp[cbnumber,0]>sw || datapipe.cbp[cbnumber,1]<1 || datapipe.cbp[cbnumber,2]==-1){
			if(!sendExtra){
				sendExtra = true;
				game.bulletCount--;
			}
			datapipe.cbp[cbnumber,2] = -1;
			Destroy(gameObject);
		}
		
		if(datapipe.cbp[0,2]==-1 && datapipe.cbp[1,2]==-1 && datapipe.cbp[2,2]==-1){
			datapipe.bulletunable = false;
		}
	}
}
