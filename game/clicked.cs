[System.Serializable()]
public partial class clicked : UnityEngine.MonoBehaviour
{
	public UnityEngine.GUITexture ui;
	public UnityEngine.Texture a;
	public UnityEngine.Texture released;

	public clicked()
	{
	}

	public virtual void Update()
	{
		// Needs the button held and the cursor over ui.
		if ((UnityEngine.Input.GetButton("Fire1") && ((UnityEngine.GUIElement)ui).HitTest(UnityEngine.Input.mousePosition)))
		{
			this.guiTexture.texture = a;
		}
		// Runs after the press check, so on a release frame the released picture wins.
		if ((UnityEngine.Input.GetMouseButtonUp(0)))
		{
			this.guiTexture.texture = released;
		}
	}

	public virtual void Main()
	{
	}
}
