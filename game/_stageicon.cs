using UnityEngine;

public class _stageicon : MonoBehaviour {
	public Texture lockedtex;
	public Texture unlockedtex;
	public GUITexture icon;
	public GUITexture star;
	public Texture[] grades;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// starnum indexes grades, so it must lie within that array.
	/// </summary>
	public void Unlocked(int starnum){
		icon.texture = unlockedtex;
		star.active = icon.active;
		star.texture = grades[starnum];
	}
	
	public void Locked(){
		star.active = false;
		icon.texture = lockedtex;
	}
}
