/*
 * Shows an aiming ring around the shot. While datapipe.arround is set the ring follows
 * datapipe.bpx/bpy; otherwise it resets bpx/bpy to the launch point and hides. A press inside the
 * ring adds the pointer's offset from that centre, divided by 300, to datapipe.powerx/powery. The
 * static clicked flag limits this to once per press and is also read by bullet.
 */
using UnityEngine;

public class bulletarround : MonoBehaviour {
	
	public GUITexture obj;
	
	private float nx; private float ny; //next mouse position
	private float centerX; private float centerY; //center position
	public static bool clicked;
	
	private float sw = Screen.width;
	private float sh = Screen.height;
	
	// Use this for initialization
	void Start () {	
		obj.gameObject.guiTexture.pixelInset = new Rect(sw*(datapipe.playerx+1)/100-(sw*7f/100), sh*(datapipe.playery+3)/100-(sh*12.5f/100), sw*16f/100, sh*25f/100);
		nx = 0; ny = 0;
		centerX = 0; centerY = 0;
		clicked = false;
	}
	
	// Update is called once per frame
	void Update () {
		centerX = datapipe.bpx;
		centerY = datapipe.bpy;
		nx = Input.mousePosition.x;
		ny = Input.mousePosition.y;
		
		if(datapipe.arround){
			obj.gameObject.guiTexture.pixelInset = new Rect(datapipe.bpx-(sw*7f/100), datapipe.bpy-(sh*12.5f/100), sw*16f/100, sh*25f/100);
			obj.active = true;
		} else {
			datapipe.bpx = sw*(datapipe.playerx+1)/100;
			datapipe.bpy = sh*(datapipe.playery+3)/100;
			obj.active = false;
		}
		
		if(Input.GetButton("Fire1") && obj.gameObject.guiTexture.HitTest(Input.mousePosition) && !clicked){
			clicked = true;
			// For example, a pointer 150 pixels right of the centre adds 0.5 to powerx.
			datapipe.powerx+=(nx-centerX)/300f;
			datapipe.powery+=(ny-centerY)/300f;
		}
		
		if(Input.GetMouseButtonUp(0)){
			clicked = false;
		}
	}
	
	void PositionInit(){
		obj.gameObject.guiTexture.pixelInset = new Rect(sw*(datapipe.playerx+1)/100-(sw*7f/100), sh*(datapipe.playery+3)/100-(sh*12.5f/100), sw*16f/100, sh*25f/100);
	}
}
