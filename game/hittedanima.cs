/*
 * Plays a short hit animation at a hit point, choosing one of four frame sets by
 * datapipe.character. Start picks the position, and Update swaps frames every 0.1 seconds and
 * destroys the object on the sixth swap.
 */
using UnityEngine;

public class hittedanima : MonoBehaviour {

	public GUITexture obj;
	public Texture[] mhittedtex;
	public Texture[] rhittedtex;
	public Texture[] chittedtex;
	public Texture[] phittedtex;
	private int texindex = 0;
	private int playindex = 0;
	private float timeflow = 0;
  	private float sw = Screen.width;
  	private float sh = Screen.height; 

  private float px, py;
  int bpindex;
	void Start () {
    bpindex = -1;
    px = datapipe.bpx;
    py = datapipe.bpy;
    // For character 2, takes the first pending hit point (flag 1), marks it taken with 0 and
    // remembers the slot so it can be freed later.
    for (int i=0; i<3 && datapipe.character == 2 && bpindex == -1; i++) {
      if (datapipe.cbp[i,2] == 1) {
        px = datapipe.cbp[i,0];
        py = datapipe.cbp[i,1];
        datapipe.cbp[i,2] = 0;
        bpindex = i;
      }
    }
    // If any cbp slot is not free (-1) and the object still sits on the default point, it removes
    // itself.
    if (datapipe.cbp[0,2] != -1 || datapipe.cbp[1,2] != -1 || datapipe.cbp[2,2] != -1) {
      if (px == datapipe.bpx && py == datapipe.bpy) Destroy(gameObject);
    }

    obj.pixelInset = new Rect(px-sw*10/100, py-sh*13/100, sw*20/100, sh*26/100);
    texindex = 0;
    playindex = 0;
    timeflow = 0;
    
    if (datapipe.character == 0) {
      obj.guiTexture.texture = mhittedtex[0];
    } else if (datapipe.character == 1) {
      obj.guiTexture.texture = rhittedtex[0];
    } else if (datapipe.character == 2) {
      obj.guiTexture.texture = chittedtex[0];
    } else if (datapipe.character == 3) {
      obj.guiTexture.texture = phittedtex[0];
    }
	}
	
	void Update () {
		if(timeflow > 0.1f) {      
		if (datapipe.character == 0) {
			obj.guiTexture.texture = mhittedtex[texindex++];
		} else if (datapipe.character == 1) {
		    obj.guiTexture.texture = rhittedtex[texindex++];
		} else if (datapipe.character == 2) {
		    obj.guiTexture.texture = chittedtex[texindex++];
		} else if (datapipe.character == 3) {
		    obj.guiTexture.texture = phittedtex[texindex++];
		}

		// Frames alternate between index 0 and index 1 of the chosen set.
		if (texindex >= 2 ) {
			texindex = 0;
		} 
        // On the sixth tick, a little over 0.6 seconds in, any claimed slot is set back to -1
        // before the object is destroyed.
        if(playindex > 4) {
          if (bpindex >= 0) 
            datapipe.cbp[bpindex,2] = -1;
        	Destroy(gameObject);
        }
        timeflow = 0;
        playindex++;
 		}
		timeflow+=Time.deltaTime;
	}
}
