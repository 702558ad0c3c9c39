/*
 * A bough drops from the bullet position with its fall growing as sh/3 × t². It starts on one of
 * the first four textures and swaps to a later one when the static hitted flag is set. It is
 * destroyed below the screen or when enemies are disabled.
 */
using UnityEngine;

public class fallingtree : MonoBehaviour {
public GUITexture obj;
public Texture[] boughtex;

public static bool hitted;

private float sw = Screen.width;
private float sh = Screen.height;

private float px;
private float py;
private float falltimeflow;

	// Use this for initialization
	void Start () {
		obj.guiTexture.texture = boughtex[Random.Range(0,4)];
		px = datapipe.bpx;
		py = datapipe.bpy;
		falltimeflow = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(datapipe.enemyenable)
		{
			obj.active = true;
		}else{
			Destroy(gameObject);
		}
		
		if(hitted)
		{
		obj.guiTexture.texture = boughtex[Random.Range(4,boughtex.Length)];
		hitted = false;
		}
		
		obj.guiTexture.pixelInset = new Rect(px,py-falltimeflow*falltimeflow*sh/3f,sw*18/100f,sh*9.5f/100f);
		if(obj.guiTexture.pixelInset.y <0 )
		{
			Destroy(gameObject);
		}
		falltimeflow += Time.deltaTime;
	}
}
