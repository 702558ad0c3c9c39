/*
 * Pins the game's rules: star grades, world and level progress, dialog buttons, damage by
 * character and enemy type, respawns, enemy specials, props and the audio options. Most tests skip
 * real play by writing datapipe directly, with totalEnermy = -1 to force a win and totalBullet = 0
 * to force a loss. They then wait 0.7 seconds for the end dialog and read it through End.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// Looks the dialog up by the name DIALOG each time it is read instead of holding one
	/// reference.
	/// </summary>
	static dialog End
	{
		get { return Play.Get<dialog>("DIALOG"); }
	}

	[Fact]
	public void StarsByShotsLeftAndTheBestGradeIsKept()
	{
		Play.Start();
		Play.Level(0, 1);
		// Shots left at a forced win map to grades: 12 gives 3 stars, 11 and 6 give 2, and 5 gives
		// 1, so the limits fall between 12 and 11 and between 6 and 5.
		int[] shots = {12, 11, 6, 5};
		int[] stars = {3, 2, 2, 1};
		for (var i = 0; i < shots.Length; i++)
		{
			datapipe.totalBullet = shots[i];
			datapipe.totalEnermy = -1;
			Engine.Wait(0.7f);
			Assert.Equal("stars" + stars[i], End.guistar.texture.name);
			// buttons[1] replays the same level, and the 1.6-second wait lets it load before the
			// next forced win.
			Play.Tap(End.buttons[1]);
			Engine.Wait(1.6f);
		}
		// After grades 3, 2, 2 and 1 the stored grade is still 3, because the best grade is kept
		// rather than the last one.
		Assert.Equal(3, datapipe.stages[0, 0]);
	}

	[Fact]
	public void WinningTheFifthLevelOpensTheNextWorldAndNextGoesThere()
	{
		Play.Start();
		Play.Level(0, 5);
		datapipe.totalEnermy = -1;
		Engine.Wait(0.7f);
		// Winning world 0's fifth level sets stages[1,0] to 0; next then loads world 1 level 1,
		// starts the SOUND2 music and spawns bubbles.
		Assert.Equal(0, datapipe.stages[1, 0]);
		Play.Tap(End.buttons[2]);
		Engine.Wait(0.1f);
		Assert.Equal(1, datapipe.nowstage);
		Assert.Equal(1, datapipe.level);
		Assert.True(GameObject.FindWithTag("SOUND2").audio.isPlaying);
		Assert.NotNull(Engine.Find("bubble(Clone)"));
	}

	[Fact]
	public void DialogButtonsGoToTheNextLevelRetryAndTheMenu()
	{
		Play.Start();
		Play.Level(0, 1);
		datapipe.totalEnermy = -1;
		Engine.Wait(0.7f);
		// Next moves to level 2 at once and hides the dialog.
		Play.Tap(End.buttons[2]);
		Assert.Equal(2, datapipe.level);
		Assert.False(End.guidialog.active);
		Engine.Wait(1.6f);
		datapipe.totalBullet = 0;
		Engine.Wait(0.7f);
		// buttons[4] retries level 2, refills shots to 20 and shows the jelly explanation.
		Play.Tap(End.buttons[4]);
		Assert.Equal(2, datapipe.level);
		Assert.Equal(20, datapipe.totalBullet);
		Assert.True(Play.Get<game>("GAME").jellyexplain.active);
		Engine.Wait(1.6f);
		datapipe.totalBullet = 0;
		Engine.Wait(0.7f);
		// buttons[3] goes back to the stage picker and hides the player.
		Play.Tap(End.buttons[3]);
		Assert.True(Play.Get<stage>("STAGE").buttonback.active);
		Assert.False(Play.Get<game>("GAME").player.active);
		// Writing 0 here lets the level-5 icon respond, since a tap on a locked icon does nothing.
		datapipe.stages[0, 4] = 0;
		Play.Tap(Play.Get<stage>("STAGE").stageicon[4]);
		Engine.Wait(1.6f);
		datapipe.totalEnermy = -1;
		Engine.Wait(0.7f);
		Play.Tap(End.buttons[1]);
		Assert.Equal(0, datapipe.nowstage);
		Assert.Equal(5, datapipe.level);
		Engine.Wait(1.6f);
		datapipe.totalEnermy = -1;
		Engine.Wait(0.7f);
		Assert.True(End.guistar.active);
		// Next after world 0's fifth level returns to the picker, and level 1's grade of 3 is
		// still kept.
		Play.Tap(End.buttons[2]);
		Assert.Equal(3, datapipe.stages[0, 0]);
		Assert.True(Play.Get<stage>("STAGE").buttonback.active);
	}

	[Fact]
	public void TheLossWaitsForTheLastShotToLand()
	{
		Play.Start();
		Play.Level(0, 1);
		// With one shot, the throw brings totalBullet to 0 at once, yet the fail dialog appears
		// only after the jelly lands, within four more seconds.
		datapipe.totalBullet = 1;
		Play.Throw(400, 300);
		Engine.Wait(1);
		Assert.Equal(0, datapipe.totalBullet);
		Assert.False(End.guidialog.active);
		Engine.Wait(4);
		Assert.True(End.buttons[4].active);
	}

	[Fact]
	public void AReleaseInsideTheCircleAroundThePlayerThrowsNothing()
	{
		Play.Start();
		Play.Level(0, 1);
		// Releasing at (60, 120) falls inside the circle around the player, so no jelly is thrown
		// and all 20 shots remain.
		Play.Throw(60, 120);
		Engine.Wait(1);
		Assert.Equal(20, datapipe.totalBullet);
		Assert.Null(Engine.Find("bullet(Clone)"));
	}

	[Fact]
	public void DamageByCharacterAndEnemyType()
	{
		// Each row gives one character's hp left after a power-5 hit, with enemy 1 in the first
		// column and the shielded enemy 2 in the second; character 3 takes enemy 1 to exactly 0.
		float[,] left = {{48, 63.6f}, {47, 30.4f}, {72, 80.4f}, {0, 30}};
		for (var character = 0; character < 4; character++)
		{
			Play.Start();
			Play.Level(0, 1);
			datapipe.character = character;
			var shielded = Play.Hit(Play.Enemy(2).guiTexture, 5);
			Play.Hit(Play.Enemy(1).guiTexture, 5);
			Assert.Equal(left[character, 0], Play.Hp(Play.Enemy(1)), 1);
			Assert.Equal(left[character, 1], Play.Hp(Play.Enemy(2)), 1);
			Assert.Contains("drawn texture shieldtex", shielded);
		}
	}

	[Fact]
	public void DeathsSpawnAnotherOfTheTypeUpToTheLevelsCap()
	{
		Play.Start();
		datapipe.option[2] = -1;
		Play.Level(0, 2);
		datapipe.character = 3;
		for (var kill = 0; kill < 3; kill++)
		{
			// Level 2 starts with 5 enemies; three type-1 kills bring totalEnermy to 2 and leave
			// no type-1 enemy, because respawns stop at the level's cap.
			Play.Hit(Play.Enemy(1).guiTexture, 8);
			Engine.Wait(1.2f);
		}
		Assert.Null(Play.Enemy(1));
		Assert.Equal(2, datapipe.totalEnermy);
	}

	[Fact]
	public void TypeThreeSplitsInTwoAndTypeFourBlastsItsNeighbours()
	{
		Play.Start();
		datapipe.option[2] = -1;
		// Enemy 1 is weakened first so that the type-4 blast finishes it, while enemy 2 stays at
		// 100.
		Play.Level(0, 1, crowded: true);
		Play.Hit(Play.Enemy(1).guiTexture, 5);
		datapipe.character = 3;
		Play.Hit(Play.Enemy(3).guiTexture, 8);
		Play.Hit(Play.Enemy(4).guiTexture, 8);
		Engine.Wait(3);
		// Type 3's death leaves exactly two enemy03prime halves.
		Assert.Equal(2, Engine.Show().Split('\n').Count(line => line.StartsWith("shown enemy03prime(Clone)")));
		Assert.True(Play.Hp(Play.Enemy(1)) < 0);
		Assert.Equal(100, Play.Hp(Play.Enemy(2)));
		// A lethal hit on one half leaves the other one, and the map cell named by incmap then
		// holds 5.
		Play.Hit(Engine.Find("enemy03prime(Clone)").guiTexture, 8);
		Assert.NotNull(Engine.Find("enemy03prime(Clone)"));
		Assert.Equal(5, datapipe.enermymap[datapipe.incmap[0], datapipe.incmap[1]]);
	}

	[Fact]
	public void ABrokenTreeKillsTheEnemiesOnItsLine()
	{
		Play.Start();
		datapipe.option[2] = -1;
		Play.Level(0, 1, crowded: true);
		// Zeroing treedamage[2] breaks that tree; on the next frames tree[3] shows treetex5 and a
		// bough falls.
		datapipe.treedamage[2] = 0;
		Engine.Wait(0.1f);
		Assert.Equal("treetex5", Play.Get<game>("GAME").tree[3].texture.name);
		Assert.NotNull(Engine.Find("bough(Clone)"));
		var enemies = Enumerable.Range(1, 4).Select(Play.Enemy).ToArray();
		// Each of enemies 1 to 4 is dead exactly when its y is 283.2, so only the enemies on the
		// broken tree's line die.
		Assert.All(enemies, e => Assert.Equal(e.guiTexture.pixelInset.y == 283.2f, Play.Hp(e) < 0));
		Engine.Wait(1.6f);
		Assert.Equal(-1, datapipe.enermymap[2, 2]);
	}

	[Fact]
	public void ABubbleAbsorbsTwoHitsThenPops()
	{
		Play.Start();
		Play.Level(1, 1);
		var target = Play.Enemy(1);
		// In world 1, enemy 1's bubble takes the first two hits with hp staying at 100; after it
		// pops, the third hit lowers hp from 100 to 48.
		Play.Hit(target.guiTexture, 5);
		Play.Hit(target.guiTexture, 5);
		Assert.Equal(100, Play.Hp(target));
		Engine.Wait(1);
		Assert.Equal(3, Engine.Show().Split('\n').Count(line => line.StartsWith("shown bubble(Clone)")));
		Play.Hit(target.guiTexture, 5);
		Assert.Equal(48, Play.Hp(target), 1);
	}

	[Fact]
	public void MossTakesThreeHits()
	{
		Play.Start();
		Play.Level(2, 1);
		var moss = Engine.Find("moss(Clone)");
		// Moss starts at mosstex2 and steps down one texture per hit; the third hit removes it,
		// and three moss objects are still shown.
		Assert.Equal("mosstex2", moss.guiTexture.texture.name);
		Play.Hit(moss.guiTexture, 5);
		Assert.Equal("mosstex1", moss.guiTexture.texture.name);
		Play.Hit(moss.guiTexture, 5);
		Assert.Equal("mosstex0", moss.guiTexture.texture.name);
		Play.Hit(moss.guiTexture, 5);
		Assert.Equal(3, Engine.Show().Split('\n').Count(line => line.StartsWith("shown moss(Clone)")));
		var next = Engine.Find("moss(Clone)").guiTexture;
		datapipe.character = 2;
		// A split jelly in slot 1 inside the next moss gets 2 in its third column after one frame,
		// and two mossmap cells hold 3.
		float[,] splits = {{-100, -100, 2}, {next.pixelInset.x + 1, next.pixelInset.y + 1, 0}, {-100, -100, 0}};
		datapipe.cbp = splits;
		Engine.Frame();
		Assert.Equal(2, datapipe.cbp[1, 2]);
		Assert.Equal(2, datapipe.mossmap.Count(hp => hp == 3));
	}

	[Fact]
	public void TurnedOffMusicAndSoundEffectsStaySilent()
	{
		Play.Start();
		var options = Play.Get<option>("OPTION");
		Play.Tap(Play.Get<starting>("STARTING").option);
		// Index 1 of bgm and of se turns music and effects off; reopening the options must not
		// start its audio, and a later throw reports neither.
		Play.Tap(options.bgm[1]);
		Play.Tap(options.se[1]);
		Engine.Show();
		Play.Tap(options.buttonBack);
		Play.Tap(Play.Get<starting>("STARTING").option);
		Assert.False(options.audio.isPlaying);
		Play.Tap(options.buttonBack);
		Play.Level(0, 1);
		Play.Throw(400, 300);
		Engine.Wait(1);
		var screen = Engine.Show();
		Assert.DoesNotContain("music", screen);
		Assert.DoesNotContain("sounds", screen);
	}

	[Fact]
	public void ATapOnALockedStageDoesNothing()
	{
		Play.Start();
		var picker = Play.Get<stage>("STAGE");
		Play.Tap(Play.Get<starting>("STARTING").play);
		// At the start, stage icon 1 is locked, so the tap leaves the picker up and the game's
		// menu button hidden.
		Play.Tap(picker.stageicon[1]);
		Assert.True(picker.buttonback.active);
		Assert.False(Play.Get<game>("GAME").buttonmenu.active);
	}
}
