/*
 * Draws one bubble enemy. On Start it claims a datapipe.bubblemap slot in state 1 and moves that
 * slot to state 2. Each frame it then follows the slot's state: when it reaches 3 it plays a pop
 * animation, and when the slot returns to 0 it destroys itself.
 */
using UnityEngine;

public class bubble : MonoBehaviour {
	public GUITexture obj;
	
	public Texture[] bubbletex;
	private int texindex;
	private float timeflow;
	private bool hitted;
	private bool gettingpixel;
	private int bubblenumber;
	
	private float sw = Screen.width;
	private float sh = Screen.height;
	
	// Use this for initialization
	void Start () {
		texindex = 0; timeflow = 0.0f; hitted = false;
		gettingpixel = false;
		// Only the first slot in state 1 is claimed. If none is found, bubblenumber stays 0.
		for(int i=0; i<datapipe.BUBBLE_NUM && !gettingpixel; i++){
			if(datapipe.bubblemap[i, 2]==1){
				// Slot coordinates are pixels. The inset is shifted down-left by 0.7% of the width
				// and 1% of the height, and is sized 12% by 16% of the screen.
				obj.pixelInset = new Rect(datapipe.bubblemap[i, 0] - (sw*0.7f/100f), datapipe.bubblemap[i, 1] - (sh*1f/100f), sw*12f/100f, sh*16f/100f);
				datapipe.bubblemap[i, 2] = 2;
				bubblenumber = i;
				gettingpixel = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(datapipe.enemyenable){
			obj.active = true;
		} else {
			obj.active = false;
		}
		if(datapipe.bubblemap[bubblenumber, 2]==3 && !hitted){
			hitted = true;
		}
		if(datapipe.bubblemap[bubblenumber, 2] == 0){
			Destroy(gameObject);
		}
		if(hitted){
			if(timeflow>0.2f){
				timeflow = 0.0f;
				obj.texture = bubbletex[texindex++];
				// After five frames shown 0.2 s apart, the slot is zeroed so AddBubbleInset can
				// hand it out again.
				if(texindex>=5){
					datapipe.bubblemap[bubblenumber, 0] = 0; datapipe.bubblemap[bubblenumber, 1] = 0; datapipe.bubblemap[bubblenumber, 2] = 0;
					Destroy(gameObject);
				}
			}
			timeflow += UnityEngine.Time.deltaTime;
		}
	}
}
