using UnityEngine;

/// <summary>
/// Music player driven by Play/Stop messages; isRunning keeps repeated Play calls from restarting
/// the track.
/// </summary>
public class sound : MonoBehaviour {

	bool isRunning;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Play(){
		if(isRunning == false){
			audio.Play();
			isRunning = true;
		}
	}

	void Stop(){
		audio.Stop();
		isRunning = false;
	}
}
