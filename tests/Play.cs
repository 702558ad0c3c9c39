using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the start's scene as a player would: taps on what is shown, throws, waits.
/// </summary>
static class Play
{
	/// <summary>
	/// The start's scene with a save file of the test's own and all options on; past the intro
	/// unless intro is asked for.
	/// </summary>
	public static void Start(bool intro = false, string saved = null)
	{
		Activity.savefile = Path.Combine(Path.GetTempPath(), "levels-test.txt");
		File.Delete(Activity.savefile);
		if (saved != null)
			File.WriteAllText(Activity.savefile, saved);
		datapipe.option = new[] {1, 1, 1};
		Program.Build();
		Engine.Frame();
		if (!intro)
			Tap(Get<cut>("CUT").buttonskip);
	}

	public static T Get<T>(string tag) where T : Component
	{
		return GameObject.FindWithTag(tag).GetComponent<T>();
	}

	/// <summary>
	/// Presses the middle of a picture for a frame, releases it and waits for the action.
	/// </summary>
	public static void Tap(GUITexture picture)
	{
		var r = picture.pixelInset;
		Engine.Down(r.x + r.width / 2, r.y + r.height / 2);
		Engine.Up();
		Engine.Wait(0.3f);
	}
}
