using UnityEngine;

/// <summary>
/// Cycles the map textures every 0.2 seconds and wraps back to the first.
/// </summary>
public class _mapactive : MonoBehaviour {
	public Texture[] maptex;
	private int maptexind;
	private double timeflow;
	// Use this for initialization
	void Start () {
		maptexind = 0;
		timeflow = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(timeflow>0.2f){
			guiTexture.texture = maptex[maptexind++];
			if(maptexind >= maptex.Length){
				maptexind = 0;
			}
			timeflow = 0;
		}
		timeflow += UnityEngine.Time.deltaTime;
	}
}
