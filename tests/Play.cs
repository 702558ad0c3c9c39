using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the start's scene as a player would: taps on what is shown, throws, waits.
/// </summary>
static class Play
{
	/// <summary>
	/// The start's scene as a new run has it, with a save file of the test's own; past the intro
	/// unless intro is asked for.
	/// </summary>
	public static void Start(bool intro = false, string saved = null)
	{
		Activity.savefile = Path.Combine(Path.GetTempPath(), "levels-test.txt");
		File.Delete(Activity.savefile);
		if (saved != null)
			File.WriteAllText(Activity.savefile, saved);
		datapipe.option = new[] {1, 1, 1};
		datapipe.playery = 0;
		fallingtree.hitted = false;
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

	/// <summary>
	/// From the title through the stage picker into a level of a world (0 to 2), past its
	/// explanation; the level is unlocked first.
	/// </summary>
	public static void Level(int world, int level, bool crowded = false)
	{
		var picker = Get<stage>("STAGE");
		Tap(Get<starting>("STARTING").play);
		for (var i = 0; i < world; i++)
			Tap(picker.buttonRight);
		if (datapipe.stages[world, level - 1] == -1)
			datapipe.stages[world, level - 1] = 0;
		var icon = picker.stageicon[level - 1].pixelInset;
		Engine.Down(icon.x + 1, icon.y + 1);
		Engine.Up();
		while (!Get<game>("GAME").buttonmenu.active)
			Engine.Frame();
		if (crowded)
			Crowd();
		Engine.Wait(1.6f);
	}

	/// <summary>
	/// Crowds the enemies of a level just built into the 2x2 cells at the grid's middle.
	/// </summary>
	static void Crowd()
	{
		var before = (int[,])datapipe.enermymap.Clone();
		for (var x = 0; x < 5; x++)
			for (var y = 0; y < 5; y++)
				datapipe.enermymap[x, y] = x < 2 || y < 2 || x > 3 || y > 3 ? -1 : 0;
		Engine.Frame();
		for (var x = 0; x < 5; x++)
			for (var y = 0; y < 5; y++)
				if (x < 2 || y < 2 || x > 3 || y > 3)
					datapipe.enermymap[x, y] = before[x, y];
	}

	public static float Hp(GameObject enemy)
	{
		var script = (Component)enemy.GetComponent<enemy>() ?? enemy.GetComponent<enemyinc>();
		return (float)script.GetType().GetField("hp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(script);
	}

	/// <summary>
	/// A shot of that power passing the middle of a picture for two frames, then the time its hit
	/// takes to land; returns the screen of the frame it passed.
	/// </summary>
	public static string Hit(GUITexture target, int power)
	{
		datapipe.totalBullet--;
		datapipe.rurudamaged = new bool[4];
		datapipe.power = power;
		for (var frame = 0; frame < 2; frame++)
		{
			datapipe.bpx = target.pixelInset.x + target.pixelInset.width / 2;
			datapipe.bpy = target.pixelInset.y + target.pixelInset.height / 2;
			datapipe.bulletunable = datapipe.arround = true;
			Engine.Frame();
		}
		datapipe.bulletunable = datapipe.arround = false;
		var screen = Engine.Show();
		Engine.Wait(1.4f);
		return screen;
	}

	/// <summary>
	/// Drags to pixel x, y and releases there.
	/// </summary>
	public static void Throw(float x, float y)
	{
		Engine.Down(x, y);
		Engine.Up();
	}

	public static GameObject Enemy(int type)
	{
		return GameObject.FindWithTag("ENEMY" + type);
	}
}
