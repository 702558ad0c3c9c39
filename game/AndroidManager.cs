/*
 * Bridges the game and the Android host activity. Awake caches the current Unity activity, and
 * outgoing calls invoke Java methods on it by name. Incoming string messages update the static
 * datapipe state. Level progress travels as a comma-separated list of the fifteen stage grades,
 * flattened row by row from datapipe.stages.
 */
using UnityEngine;

public class AndroidManager : MonoBehaviour {
	
	public AndroidJavaObject activity;
	private static AndroidManager _instance;
	private string characterChecker = string.Empty;
	
	void Awake(){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
	}
	
	/// <summary>
	/// Lazily resolves the singleton: an existing component in the scene is reused, otherwise a new
	/// GameObject carrying one is created, and that object's Awake then fetches the activity.
	/// </summary>
	public static AndroidManager Instance{
		get{
			if(_instance == null){
				_instance = FindObjectOfType(typeof(AndroidManager)) as AndroidManager;
				if(_instance == null){
					_instance = new GameObject("AndroidManager").AddComponent<AndroidManager>();
				}
			}
			return _instance;
		}
	}
	
	public void ApplicationQuit(){
		Instance.activity.Call("quitApplication");
	}
	
	public void SetLevels(string levelbuffer){
		string[] tempbuffer = levelbuffer.Split(",".ToCharArray());
		// Index i maps to row i/5 and column i%5, so entry 7 lands in stages[1,2]. An unparsable
		// entry becomes 0, and a buffer with fewer than fifteen entries throws when indexed.
		for(int i=0; i<datapipe.MAX_STAGE; i++){
			int temp = 0;
			int.TryParse(tempbuffer[i], out temp);
			datapipe.stages[i/5, i%5] = temp;
		}
		GameObject.FindWithTag("STAGE").SendMessage("showGrades");
	}
	
	public void CallSetLevels(){
		Instance.activity.Call("ReadLevels");
	}
	
	public void WriteLevels(){
		string levelbuffer = "";
		// Builds the same row-major order that SetLevels reads, with every value followed by a
		// comma, including the last. Split then yields a trailing empty entry that SetLevels' loop
		// never reaches.
		for(int i=0; i<datapipe.MAX_STRATA; i++){
			for(int j=0; j<datapipe.MAX_STAGE/datapipe.MAX_STRATA; j++){
				levelbuffer += datapipe.stages[i, j] +",";
			}
		}
		Instance.activity.Call("WriteLevels", levelbuffer);
	}
	
	/// <summary>
	/// The raw string is always kept for the on-screen label, but the selected character changes
	/// only while datapipe.choosing is set. An unknown name falls back to index 0.
	/// </summary>
	public void characterNFC(string character){
		characterChecker = character;
		if(datapipe.choosing){
			if(character.Equals("moppy")){
				datapipe.character=0;
			} else if(character.Equals("ruru")){
				datapipe.character=1;
			} else if(character.Equals("chichi")){
				datapipe.character=2;
			} else if(character.Equals("perry")){
				datapipe.character=3;
			} else {
				datapipe.character = 0;
			}
		}
	}
	
	void OnGUI(){
		GUI.Label(new Rect(0,0,20,20), characterChecker);
	}
}
