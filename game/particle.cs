using UnityEngine;

/// <summary>
/// A one-second explosion effect that plays its sound when sound effects are on and then removes
/// itself.
/// </summary>
public class particle : MonoBehaviour {

    public AudioClip explode;
    private float timeflow;
// Use this for initialization
	void Start ()
    {
	    if (datapipe.option[1] == 1)
	    {
	        audio.PlayOneShot(explode);
	    }
	    timeflow = 0;
	}
	
	// Update is called once per frame
	void Update () {
	    if (timeflow > 1)
	    {
	        audio.Stop();
	        Destroy(gameObject);
	    }
	    timeflow += Time.deltaTime;
    }
}
