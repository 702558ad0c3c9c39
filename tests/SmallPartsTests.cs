/*
 * Checks the small parts alone: the background switcher, the title map animation, music start and
 * stop, datapipe.setLevel, button press textures and the percent layout in ui2D. The last two
 * tests call Engine.Clear and build their own objects, so they run without the game scene.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 14 and 15: backgrounds and music, and the small parts.
/// </summary>
public class SmallPartsTests
{
	[Fact]
	public void BackgroundByIndexAndTheTitlesMapFrames()
	{
		Play.Start();
		var shown = GameObject.FindWithTag("BACKGROUND").renderer.material;
		// Two reads 0.25 seconds apart on the title screen must see different map frames.
		Engine.Wait(0.25f);
		var frame = shown.mainTexture.name;
		Engine.Wait(0.25f);
		Assert.StartsWith("maptex", frame);
		Assert.NotEqual(frame, shown.mainTexture.name);
		// The index is sent as a message, and backgroundtex3 is shown within half a second.
		GameObject.FindWithTag("BACKGROUND").SendMessage("SetBackground", 3);
		Engine.Wait(0.5f);
		Assert.Equal("backgroundtex3", shown.mainTexture.name);
	}

	[Fact]
	public void MusicPlaysOncePerPlayUntilStopped()
	{
		Play.Start();
		var music = GameObject.FindWithTag("SOUND2");
		// Play starts the music once; after an outside stop, Play does nothing until the Stop
		// message resets it.
		music.SendMessage("Play");
		Assert.True(music.audio.isPlaying);
		music.audio.Stop();
		music.SendMessage("Play");
		Assert.False(music.audio.isPlaying);
		music.SendMessage("Stop");
		music.SendMessage("Play");
		Assert.True(music.audio.isPlaying);
	}

	[Fact]
	public void SetLevelGivesEnemiesAndTreeHealthByLevel()
	{
		Play.Start();
		// Levels 1 to 5 have 3, 5, 5, 7 and 7 enemies, and tree health is 200 + 50 × level, so 250
		// at level 1 and 450 at level 5.
		int[] enemies = {3, 5, 5, 7, 7};
		for (var level = 1; level <= 5; level++)
		{
			datapipe.setLevel(level);
			Assert.Equal(enemies[level - 1], datapipe.totalEnermy);
			Assert.Equal(200 + 50 * level, datapipe.treedamage[4]);
		}
	}

	[Fact]
	public void ButtonPictureWhilePressedAndAfterRelease()
	{
		Play.Start();
		var play = Play.Get<starting>("STARTING").play;
		Engine.Down(play.pixelInset.x + 1, play.pixelInset.y + 1);
		Assert.Equal("pressed", play.texture.name);
		Engine.Up();
		Assert.Equal("released", play.texture.name);
	}

	[Fact]
	public void MapFramesEveryFifthOfASecondWrapping()
	{
		Engine.Clear();
		var map = new GameObject("map");
		map.AddComponent<GUITexture>();
		map.AddComponent<_mapactive>().maptex = new[] {new Texture {name = "m0"}, new Texture {name = "m1"}};
		var seen = "";
		for (var frame = 0; frame < 30; frame++)
		{
			Engine.Frame();
			var now = map.guiTexture.texture == null ? "" : map.guiTexture.texture.name;
			// A name is appended only when it differs from the last one seen, so thirty frames
			// must record two full m0, m1 cycles.
			if (!seen.EndsWith(now))
				seen += now;
		}
		Assert.Equal("m0m1m0m1", seen);
	}

	[Fact]
	public void PercentLayoutPressedTestAndShowHide()
	{
		Engine.Clear();
		var button = new GameObject("button").AddComponent<GUITexture>();
		// Percentages on an 800 by 480 screen: x 50% gives 400, y 25% gives 120, width 10% gives
		// 80 and height 20% gives 96.
		ui2D.setInset(button, 50, 25, 10, 20);
		Assert.Equal(new Rect(400, 120, 80, 96), button.pixelInset);
		Engine.Down(410, 130);
		Assert.True(ui2D.pressed(button));
		// A hidden button is not pressed even while the press is over it, and after release it is
		// not pressed either.
		ui2D.setDeActive(button);
		Assert.False(button.active);
		Assert.False(ui2D.pressed(button));
		ui2D.setActive(button);
		Engine.Up();
		Assert.False(ui2D.pressed(button));
	}
}
