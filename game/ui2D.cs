/*
 * Static helpers for percentage-based GUITexture layout and press checks; any ui2D instance
 * refreshes sw and sh when it starts.
 */
using UnityEngine;

public class ui2D : MonoBehaviour {

	static float sw = Screen.width;
	static float sh = Screen.height;

	void Start(){
		sw = Screen.width;
		sh = Screen.height;
	}

	void Update(){

	}

	public static void setInset(GUITexture ob, float sx, float sy, float x, float y){
		// For example, sx = 10 with sw = 1920 gives x = 192 px.
		ob.pixelInset = new Rect (sw * sx / 100, sh * sy / 100, sw * x / 100, sh * y / 100);
	}

	//ob is pressed
	public static bool pressed(GUITexture ob){
		if(Input.GetButton("Fire1") && ob.HitTest(Input.mousePosition) && ob.active){ return true; } else { return false; }
	}

	//set active
	public static void setActive(GUITexture ob){
		ob.active = true;
	}
	public static void setDeActive(GUITexture ob){
		ob.active = false;
	}




}

//ui2D
