/*
 * Holds the full-screen background. SetBackground switches the texture by index, and while index 0
 * is selected Update cycles through the first three maptex textures.
 */
using UnityEngine;

public class totalbackground : MonoBehaviour {
	
	public Texture[] backgroundtex;
	public GUIStyle guistyle;
	public Texture[] maptex;
	int maptexind;
	double timeflow;
	int backgroundnum;
	
	// Use this for initialization
	void Start () {
		maptexind = 0;	timeflow = 0;		backgroundnum = 11;
		if((float)Screen.width / (float)Screen.height > 1.6f){ 
			gameObject.transform.localScale = gameObject.transform.localScale + new Vector3(( (float)Screen.width / (float)Screen.height * 10f - 16f)     , 0f, 0f);
		} else if((float)Screen.width / (float)Screen.height < 1.6f){ 
			gameObject.transform.localScale = gameObject.transform.localScale + new Vector3(0f, (16f -(float)Screen.width / (float)Screen.height * 10f), 0f);
		}
		// Start uses index 11, so backgroundtex needs at least twelve entries.
		gameObject.renderer.material.mainTexture = backgroundtex [11];
	}
	
	// Update is called once per frame
	void Update () {
		// timeflow keeps growing while other indices are shown, so switching to 0 swaps a frame on
		// the next Update; after that frames change every 0.2 s or so.
		if(backgroundnum == 0 && timeflow > 0.2f){
			gameObject.renderer.material.mainTexture = maptex[maptexind ++ ];
			if(maptexind >= 3){maptexind = 0;}
			timeflow = 0;
		}
		timeflow += Time.deltaTime;
	}
	
	//setter
	public void SetBackground(int n){
		backgroundnum = n;
		gameObject.renderer.material.mainTexture = backgroundtex [n];
	}
	

}
