/*
 * Drives whole levels through the Play and Engine helpers: each test starts the game, opens a
 * level, then feeds presses, releases and timed waits. It then reads the static state on datapipe,
 * scene objects found by name, and the text Engine.Show reports as drawn or shown. Tests write
 * datapipe directly to set the character, shots left or split-jelly slots, so each one begins with
 * Play.Start and Play.Level before changing that shared state.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// A level's play: throwing, the jelly in flight, enemies, the death cinematic, world props, the
/// end of a level.
/// </summary>
public class PlayTests
{
	[Fact]
	public void DragAwayFromThePlayerAndReleaseThrowsAJellyForOneShot()
	{
		Play.Start();
		Play.Level(0, 1);
		// Pressing away from the player begins an aim, and the arrow texture is drawn while the
		// press is still held.
		Engine.Down(400, 300);
		Assert.Contains("drawn texture controllerarrowtex", Engine.Show());
		Engine.Up();
		// The release stores the throw's force on datapipe; the assertion checks only the y-to-x
		// ratio to two places, so it pins the direction without fixing the drag's length.
		Assert.Equal(1.25f, datapipe.powery / datapipe.powerx, 2);
		Engine.Wait(0.5f);
		// The jelly is looked up once and its inset reread 0.2 seconds later, so a larger x shows
		// it still moving.
		var jelly = Engine.Find("bullet(Clone)").guiTexture;
		var x = jelly.pixelInset.x;
		Engine.Wait(0.2f);
		Assert.True(jelly.pixelInset.x > x);
		// One shot spent from the starting twenty leaves 19 on the counter label.
		Assert.Contains("drawn label \"19\"", Engine.Show());
		Engine.Wait(3);
		// After landing, the fall sound must be reported exactly once and not on every later
		// frame.
		Assert.Single(Regex.Matches(Engine.Show(), "fallsound"));
	}

	[Fact]
	public void PressingInsideTheCircleNudgesAFlyingJelly()
	{
		Play.Start();
		Play.Level(0, 1);
		Play.Throw(400, 300);
		Engine.Wait(0.5f);
		var before = datapipe.powery;
		// A press 40 pixels off the jelly's current position in y counts as inside its circle; the
		// nudge must raise powery by between 0.1 and 0.14 and leave the jelly flying.
		Engine.Down(datapipe.bpx, datapipe.bpy + 40);
		Assert.InRange(datapipe.powery - before, 0.1f, 0.14f);
		Assert.NotNull(Engine.Find("bullet(Clone)"));
	}

	[Fact]
	public void ChichisJellySplitsInThreeOnATap()
	{
		Play.Start();
		Play.Level(0, 1);
		// Character 2 is set after the level loads; tapping during flight removes the single jelly
		// and fills all three cbp slots with 0 in their third column.
		datapipe.character = 2;
		Play.Throw(400, 300);
		Engine.Wait(0.5f);
		Engine.Down(400, 460);
		Engine.Up();
		Assert.Null(Engine.Find("bullet(Clone)"));
		Assert.Equal(3, Enumerable.Range(0, 3).Count(i => datapipe.cbp[i, 2] == 0));
		Assert.Contains("shown cbullet(Clone)", Engine.Show());
		Engine.Wait(3);
		Play.Throw(450, 400);
		Engine.Wait(1.1f);
		Play.Throw(100, 460);
		Engine.Wait(5);
		// By the end of these throws and waits, game.bulletCount is back to 0.
		Assert.Equal(0, game.bulletCount);
		Play.Throw(400, 300);
		Engine.Wait(0.5f);
		Assert.Equal(17, datapipe.totalBullet);
	}

	[Fact]
	public void EachSplitJellysHitShowsItsOwnHitAndFreesItsSlot()
	{
		Play.Start();
		Play.Level(0, 1);
		datapipe.character = 2;
		var one = Play.Enemy(1).guiTexture.pixelInset;
		var two = Play.Enemy(2).guiTexture.pixelInset;
		// In each cbp row the third column is 0 for a split jelly at that x and y and -1 for an
		// empty slot; two split jellies sit just inside enemies 1 and 2, and the main jelly is
		// moved off-screen to -100.
		float[,] splits = {{one.x + 1, one.y + 1, 0}, {two.x + 1, two.y + 1, 0}, {-1, -1, -1}};
		datapipe.cbp = splits;
		datapipe.bpx = datapipe.bpy = -100;
		// bulletunable is held for one frame and then cleared, and the hits are read on the frame
		// after that.
		datapipe.bulletunable = true;
		Engine.Frame();
		datapipe.bulletunable = false;
		Engine.Frame();
		Assert.Equal(2, Engine.Show().Split('\n').Count(line => line.StartsWith("shown hittedanima(Clone)")));
		Engine.Wait(1);
		// A second later all three slots are back to -1, free for the next split.
		Assert.Equal(new float[] {-1, -1, -1}, new[] {datapipe.cbp[0, 2], datapipe.cbp[1, 2], datapipe.cbp[2, 2]});
	}

	[Fact]
	public void HitsDamageByPowerAndTheLookFollowsTheHpLeft()
	{
		Play.Start();
		// Set before Play.Level so the level loads with it; the death test that expects the
		// cinematic leaves it unset.
		datapipe.option[2] = -1;
		Play.Level(0, 1);
		var target = Play.Enemy(1);
		// A power-5 hit brings enemy 1 to 48 and a frus texture; each power-3 hit after it lowers
		// hp further, giving the bandage texture and then hp below zero.
		Play.Hit(target.guiTexture, 5);
		Assert.Equal(48, Play.Hp(target), 1);
		Assert.StartsWith("frus", target.guiTexture.texture.name);
		Play.Hit(target.guiTexture, 3);
		Assert.StartsWith("bandagetex", target.guiTexture.texture.name);
		Play.Hit(target.guiTexture, 3);
		Assert.True(Play.Hp(target) < 0);
		Assert.NotNull(Engine.Find("enermy01(Clone)"));
		// The dead enemy stays on screen briefly and is gone within 1.2 seconds.
		Engine.Wait(1.2f);
		Assert.Null(Engine.Find("enermy01(Clone)"));
		// Level 1 starts with 3 enemies, so one death leaves 2.
		Assert.Equal(2, datapipe.totalEnermy);
		Assert.Single(Regex.Matches(Engine.Show(), "explode"));
	}

	[Fact]
	public void ADeathPausesPlayForTheModelsAnimationAndThreeBursts()
	{
		Play.Start();
		Play.Level(0, 1);
		// With character 3, a power-8 hit kills enemy 1, sets datapipe.stop and spawns the enemy's
		// model.
		datapipe.character = 3;
		Play.Hit(Play.Enemy(1).guiTexture, 8);
		var model = Engine.Find("modelenemy1(Clone)");
		Assert.True(datapipe.stop);
		Engine.Wait(1.1f);
		Assert.Equal("E1Frus", model.animation.playing);
		Assert.Equal("backgroundtex8", GameObject.FindWithTag("BACKGROUND").renderer.material.mainTexture.name);
		Engine.Wait(1.3f);
		Assert.NotNull(Engine.Find("particle(Clone)"));
		Engine.Wait(1.5f);
		// The three explosions are reported together, after which stop is cleared and the model is
		// removed.
		Assert.Contains("explode, explode, explode", Engine.Show());
		Assert.False(datapipe.stop);
		Assert.Null(Engine.Find("modelenemy1(Clone)"));
	}

	[Fact]
	public void AJellyThroughTheTreesDamagesThemAndDropsBoughs()
	{
		Play.Start();
		Play.Level(0, 1);
		Engine.Wait(1);
		Play.Throw(600, 400);
		var boughs = false;
		// Ninety frames are stepped one at a time because a bough may exist only briefly, and a
		// single check at the end could miss it.
		for (var frame = 0; frame < 90; frame++)
		{
			Engine.Frame();
			boughs |= Engine.Find("bough(Clone)") != null;
		}
		Assert.True(boughs);
		// Level 1 starts treedamage[4] at 250, as the setLevel test shows, so a minimum below that
		// means some tree took a hit.
		Assert.True(datapipe.treedamage.Min() < 250);
	}

	[Fact]
	public void AllEnemiesDownWinsWithStarsAndSavesTheProgress()
	{
		Play.Start();
		datapipe.option[2] = -1;
		Play.Level(0, 1);
		datapipe.character = 3;
		// Enemies of types 1 to 4 die first; after a second's wait the type-5 enemy takes two
		// lethal hits.
		for (var type = 1; type <= 4; type++)
			Play.Hit(Play.Enemy(type).guiTexture, 8);
		Engine.Wait(1);
		Play.Hit(Play.Enemy(5).guiTexture, 8);
		Play.Hit(Play.Enemy(5).guiTexture, 8);
		Engine.Wait(1);
		var end = Play.Get<dialog>("DIALOG");
		Assert.True(end.buttons[2].active);
		Assert.Equal("stars3", end.guistar.texture.name);
		// stages[0,0] keeps the star grade for world 0 level 1, and stages[0,1] becomes 0; the
		// save file begins with the same values.
		Assert.Equal(3, datapipe.stages[0, 0]);
		Assert.Equal(0, datapipe.stages[0, 1]);
		Assert.StartsWith("3,0,-1,", File.ReadAllText(Activity.savefile));
	}

	[Fact]
	public void OutOfShotsFails()
	{
		Play.Start();
		Play.Level(0, 1);
		// With no shots left, the fail dialog shows buttons 3 and 4 but not button 2, on the first
		// dialog background.
		datapipe.totalBullet = 0;
		Engine.Wait(1);
		var end = Play.Get<dialog>("DIALOG");
		Assert.True(end.buttons[3].active && end.buttons[4].active);
		Assert.False(end.buttons[2].active);
		Assert.Equal("dialbackground1", end.guidialog.texture.name);
	}
}
