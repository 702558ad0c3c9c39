using UnityEngine;

/// <summary>
/// This component does nothing each frame.
/// </summary>
public class engine2D : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
