/*
 * Scales the spawned background to the screen's aspect ratio when it starts, and destroys it once
 * the shared static state becomes die.
 */
using UnityEngine;

public class setmodelbackground : MonoBehaviour {

	public static string state;

	// Use this for initialization
	void Start () {
		// For example, 1920/1080 ≈ 1.78 widens x by 17.78 - 16 = 1.78; a ratio below 1.6 grows y
		// instead.
		if((float)Screen.width / (float)Screen.height > 1.6f){ 
			gameObject.transform.localScale = gameObject.transform.localScale + new Vector3(( (float)Screen.width / (float)Screen.height * 10f - 16f)     , 0f, 0f);
		} else if((float)Screen.width / (float)Screen.height < 1.6f){ 
			gameObject.transform.localScale = gameObject.transform.localScale + new Vector3(0f, (16f -(float)Screen.width / (float)Screen.height * 10f), 0f);
		}
		state = "idle";
	}
	
	// Update is called once per frame
	void Update () {
		if(state == "die") Destroy(gameObject);
	}

}//class
