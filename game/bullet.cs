/*
 * Flies the player's shot. Its position px,py is kept in screen percent and advanced each frame by
 * datapipe.powerx/powery, which this script decays as gravity and drag while datapipe.bulletunable
 * is set. It publishes its pixel position in datapipe.bpx/bpy for the aiming ring and damages
 * trees on stage 0 through the treemap grid. Once bulletunable is cleared, it falls with growing
 * speed. Leaving the screen decrements game.bulletCount once and clears the flight flags.
 */
using UnityEngine;

public class bullet : MonoBehaviour {
		
	private float sw = Screen.width;
	private float sh = Screen.height;
	public GUIStyle guistyle;
	
	public AudioClip fallsound;
	public AudioClip boughsound;
	
	public Texture[] bullettex;
	public GameObject bough;
	public GameObject cbullet;
	
	private float timeflow;
	private float fallingtimeflow;
	
	private float px;
	private float py;
	private float xPower;
	private float yPower;
	private bool[] beforehitted;
	private int hittedindex;
	private float damageposition;
	private int damage;
	private float treeX;
	private float treeY;
	private bool sendExtra; //extrabullet reduce
	private bool fallen; //fall sound played
	
	
	// Use this for initialization
	void Start () {
		timeflow = 0.0f;
		fallingtimeflow = 0.5f;
				
		xPower = datapipe.powerx;
		yPower = datapipe.powery;
		
		// Starts 1% right of and 3% above the player, the same launch point that bulletarround
		// uses.
		px = datapipe.playerx + 1;
		py = datapipe.playery + 3;
				
		guiTexture.pixelInset = new Rect(sw*px/100, sh*py/100, sw*6f/100, sh*8f/100);
				
		if(datapipe.character==0){
			guiTexture.texture = bullettex[0];
		} else if(datapipe.character==1){
			guiTexture.texture = bullettex[1];
		} else if(datapipe.character==2){
			guiTexture.texture = bullettex[2];
		} else if(datapipe.character==3){
			guiTexture.texture = bullettex[3];
		}
		damage = 0;
		damageposition = 0;
		hittedindex = -1;
		treeX = 0; treeY = 0;
		beforehitted = new bool[5];
		for(int i=0; i<5; i++){
			beforehitted[i] = false;
		}
		sendExtra = false;
		fallen = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(datapipe.bulletunable){
			xPower = datapipe.powerx;
			yPower = datapipe.powery;
			
			// bpx/bpy are the pixel position after this frame's step. The inset subtracts 2.5% and
			// 4% so the 6% by 8% texture sits around that point.
			datapipe.bpx = sw*(px + xPower)/100;
			datapipe.bpy = sh*(py + yPower)/100;
			guiTexture.pixelInset = new Rect(datapipe.bpx-(sw*(2.5f)/100), datapipe.bpy-(sh*4f/100), sw*6f/100, sh*8f/100);
			
			px += xPower;
			py += yPower;
			
			datapipe.powery -= 0.015f;
			
			if(datapipe.character==3){ //チチのきょう弾
				if(datapipe.powerx >0){
					datapipe.powery -= 0.003f;
				}
			}
			
			//ペットボトルの飛ぶ動き
			if(datapipe.powerx>0){
				datapipe.powerx -= 0.0025f;
			}
			
			damage = (int)(datapipe.powerx *datapipe.powery *25);
			
			if(datapipe.nowstage==0 && hittedindex==-1){
				bool found=false;
				// The tree area is a 5 by 5 grid starting at 60% width and 38% height, with cells
				// 7.5% wide and 10.5% tall. For example, px 70 and py 50 fall in column 1, row 1,
				// which is treemap[6].
				for(int i=0; i<25 && !found; i++){
					int jj = i%5;
					int ii = i/5;
					if(px>60 + jj*7.5f && py > 38.0f + ii*10.5f && px <= 60+(jj+1)*7.5f && py <= 38.0f+(ii+1)*10.5f){
						if(datapipe.treemap[i]!=-1){
							found = true;
						}
						hittedindex = datapipe.treemap[i];
					}
				}			
				
				if(found){
					if(datapipe.option[1]==1){
						audio.PlayOneShot(boughsound);
					}
					// Each tree loses power*10 at most once per shot, guarded by beforehitted.
					if(datapipe.treedamage[hittedindex]>=0 && !beforehitted[hittedindex]){
						datapipe.treedamage[hittedindex] -= datapipe.power * (10);
						
						treeX = px;
						treeY = py;
						Instantiate(bough);
					}
					found = false;
				} else {
					hittedindex = -1;
				}
			}
			// While a hit is active, damageposition counts frames. After more than 10 frames the
			// tree is marked as hit for this shot and detection resumes.
			if(hittedindex!=-1){
				damageposition++;
				timeflow = 0;
				
				if(damageposition>10){
					beforehitted[hittedindex] = true;
					hittedindex = -1; damageposition = 0;
				}
			}
			
			//Chi-Chiの玉が弾ける動き
			if(Input.GetButton("Fire1") && datapipe.character == 2 && datapipe.bulletunable && !bulletarround.clicked){
				datapipe.arround = false;
				datapipe.InitCBullet();
				game.bulletCount += 2;
				Instantiate(cbullet);
				Instantiate(cbullet);
				Instantiate(cbullet);
				Destroy(gameObject);
			}
		} else {
			// fallingtimeflow starts at 0.5, so the first drop is 0.25% of the height per frame,
			// and the drop grows with elapsed time.
			py -= fallingtimeflow*fallingtimeflow;
			fallingtimeflow += UnityEngine.Time.deltaTime;
			
			datapipe.bpx = sw * px/100;
			datapipe.bpy = sh * py/100;
			
			guiTexture.pixelInset = new Rect(datapipe.bpx-(sw*(2.5f)/100), datapipe.bpy-(sh*4f/100), sw*6f/100, sh*8f/100);
		}
		
		// py is a percent, so 0.5 is the line at 0.005*sh pixels; the fall sound plays once.
		if(py<0.5f && !fallen && datapipe.option[1]==1){
			fallen = true;
			audio.PlayOneShot(fallsound);
		}
		
		
		// sendExtra keeps bulletCount from being decremented twice if the object lingers past this
		// frame.
		if(px>100 || px<0 || py<0){
			if(!sendExtra){
				sendExtra = true;
				game.bulletCount--;
			}
			datapipe.bulletunable = false;
			datapipe.arround = false;
			Destroy(gameObject);
		}
		
		
		timeflow += UnityEngine.Time.deltaTime;
	}
}
