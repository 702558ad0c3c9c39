/*
 * Shows the pressed image on this object's GUI texture while Fire1 is held over ui, and the
 * released image once the mouse button comes up.
 */
using UnityEngine;

[System.Serializable()]
public partial class clicked : MonoBehaviour
{
	public GUITexture ui;
	public Texture pressed;
	public Texture released;

	public clicked()
	{
	}

	public virtual void Update()
	{
		if (Input.GetButton("Fire1") && ui.HitTest(Input.mousePosition))
		{
			guiTexture.texture = pressed;
		}
		// Mouse button 0 going up anywhere restores the image, even if the cursor has left ui.
		if (Input.GetMouseButtonUp(0))
		{
			guiTexture.texture = released;
		}
	}

	public virtual void Main()
	{
	}
}
