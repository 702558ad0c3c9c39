/*
 * Checks the screens outside play by driving the built scene through Play's helpers and reading
 * the scripts' public fields, the datapipe statics, the activity's flags and Engine.Show's
 * printout. Each test begins with Play.Start, which rebuilds the scene, deletes or rewrites the
 * save file, resets shared statics and skips the intro unless asked. Tests run one at a time
 * because those statics are shared. Waits are in seconds, each turned into frames of a thirtieth
 * of a second.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The screens around the play: intro, title, stage picker, character picker, options.
/// </summary>
public class ScreenTests
{
	[Fact]
	public void IntroSlidesFourPanelsThenShowsTheTitle()
	{
		Play.Start(intro: true);
		var intro = Play.Get<cut>("CUT");
		var title = Play.Get<starting>("STARTING");
		// One second is 30 frames; the first panel must then lie within ten pixels of -400.
		Engine.Wait(1);
		Assert.InRange(intro.scene01.pixelInset.x, -410, -390);
		// After nine seconds in all, the fourth panel sits at x 0 to one decimal place, and the
		// title is still hidden until 1.5 seconds more pass.
		Engine.Wait(8);
		Assert.Equal(0, intro.scene04.pixelInset.x, 1);
		Assert.False(title.play.active);
		Engine.Wait(1.5f);
		Assert.True(title.play.active);
		Assert.False(intro.scene01.active);
	}

	[Fact]
	public void TitleButtonsOpenTheirScreensAndQuitAsksTheActivity()
	{
		Play.Start();
		var title = Play.Get<starting>("STARTING");
		// SOUND0 is the title's music.
		Assert.True(GameObject.FindWithTag("SOUND0").audio.isPlaying);
		// Each screen is left by its own back button before the next title button is tried, so the
		// title must be active again at the end.
		Play.Tap(title.play);
		Assert.True(Play.Get<stage>("STAGE").buttonback.active);
		Assert.False(title.play.active);
		Play.Tap(Play.Get<stage>("STAGE").buttonback);
		Play.Tap(title.option);
		Assert.True(Play.Get<option>("OPTION").buttonBack.active);
		Play.Tap(Play.Get<option>("OPTION").buttonBack);
		Play.Tap(title.setcharacter);
		Assert.True(Play.Get<setcharacter>("SETCHARACTER").buttonBack.active);
		Play.Tap(Play.Get<setcharacter>("SETCHARACTER").buttonBack);
		Assert.True(title.play.active);
		Assert.False(Activity.quitted);
		Play.Tap(title.buttonLeft);
		// The quit request reaches Activity.Call as quitApplication, which sets quitted; Main's
		// input loop stops on it.
		Assert.True(Activity.quitted);
	}

	[Fact]
	public void SkipGoesToTheTitleAtOnceAndTheIntroFromOptionsReturnsThere()
	{
		Play.Start(intro: true);
		var intro = Play.Get<cut>("CUT");
		Play.Tap(intro.buttonskip);
		Assert.True(Play.Get<starting>("STARTING").play.active);
		Play.Tap(Play.Get<starting>("STARTING").option);
		// Opened from the options, the intro shows a back button instead of skip, and back returns
		// to the options.
		Play.Tap(Play.Get<option>("OPTION").gameintro);
		Assert.True(intro.scene01.active && intro.buttonback_.active);
		Assert.False(intro.buttonskip.active);
		Play.Tap(intro.buttonback_);
		Assert.False(intro.scene01.active);
		Assert.True(Play.Get<option>("OPTION").buttonBack.active);
	}

	[Fact]
	public void StagePickerPagesWorldsShowsGradesAndStartsAnOpenStage()
	{
		Play.Start();
		var picker = Play.Get<stage>("STAGE");
		Play.Tap(Play.Get<starting>("STARTING").play);
		// The names are those Wire gives: a fresh save unlocks only stage 1, with grade 0
		// (grades0), and stage 2 is locked and shows no star.
		Assert.Equal("unlockedtex", picker.stageicon[0].texture.name);
		Assert.Equal("grades0", picker.stagestar[0].texture.name);
		Assert.Equal("lockedtex", picker.stageicon[1].texture.name);
		Assert.False(picker.stagestar[1].active);
		// Left from world 0 wraps to world 2: title titletex2, background backgroundtex4, and its
		// first stage locked.
		Play.Tap(picker.buttonLeft);
		Assert.Equal(2, datapipe.nowstage);
		Assert.Equal("titletex2", picker.title.texture.name);
		Assert.Equal("backgroundtex4", GameObject.FindWithTag("BACKGROUND").renderer.material.mainTexture.name);
		Assert.Equal("lockedtex", picker.stageicon[0].texture.name);
		Play.Tap(picker.buttonback);
		Play.Tap(Play.Get<starting>("STARTING").play);
		// Reopened, the picker starts again at world 0, so one Right shows titletex1 and one Left
		// returns to 0.
		Play.Tap(picker.buttonRight);
		Assert.Equal("titletex1", picker.title.texture.name);
		Play.Tap(picker.buttonLeft);
		Assert.Equal(0, datapipe.nowstage);
		Play.Tap(picker.stageicon[0]);
		Assert.False(picker.buttonback.active);
		Assert.True(Play.Get<game>("GAME").buttonmenu.active);
		Assert.Equal(1, datapipe.level);
		// SOUND1 is the level's music.
		Assert.True(GameObject.FindWithTag("SOUND1").audio.isPlaying);
	}

	[Fact]
	public void InGameButtonsChangeCharacterAndComeBackReplayAndGoToTheMenu()
	{
		Play.Start();
		Play.Level(0, 1);
		var level = Play.Get<game>("GAME");
		var picker = Play.Get<setcharacter>("SETCHARACTER");
		Play.Tap(level.buttonchangec);
		Assert.True(picker.buttonBack.active && datapipe.choosing);
		Assert.False(level.player.active || Play.Enemy(1).guiTexture.active);
		Play.Tap(picker.buttonBack);
		// Back from the picker shows the player and enemy 1 again.
		Assert.True(level.player.active && game.guiactive && Play.Enemy(1).guiTexture.active);
		Assert.False(datapipe.choosing);
		datapipe.totalBullet = 15;
		// Replay refills the shots from 15 to 20 and shows the explanation again; the wait passes
		// it, as Play.Level does.
		Play.Tap(level.buttonreplay);
		Assert.Equal(20, datapipe.totalBullet);
		Assert.True(level.jellyexplain.active);
		Engine.Wait(1.6f);
		Play.Tap(level.buttonmenu);
		Assert.True(Play.Get<stage>("STAGE").buttonback.active);
		Assert.False(level.player.active);
		// The enemy clone is gone because Frame removes destroyed objects from Find's list at the
		// frame's end.
		Assert.Null(Engine.Find("enermy01(Clone)"));
	}

	[Fact]
	public void CharacterPickerTurnsThePreviewSelectsAndExplains()
	{
		Play.Start();
		var picker = Play.Get<setcharacter>("SETCHARACTER");
		Play.Tap(Play.Get<starting>("STARTING").setcharacter);
		var left = picker.semibuttonleft.pixelInset;
		// The left arrow is held for 15 frames; Frame clears only the release, so the press lasts
		// until Up.
		Engine.Down(left.x + 1, left.y + 1);
		Engine.Wait(0.5f);
		Engine.Up();
		Assert.True(Engine.Find("modelmoppy(Clone)").transform.eulerAngles.y > 0);
		Play.Tap(picker.chichiarea);
		Assert.Equal(2, datapipe.character);
		Assert.True(picker.jellyexplain.active);
		Assert.Equal("jellytex2", picker.jellyexplain.texture.name);
		// Choosing chichi destroys the moppy preview and instantiates the chichi one.
		Assert.Null(Engine.Find("modelmoppy(Clone)"));
		Assert.NotNull(Engine.Find("modelchichi(Clone)"));
		Play.Tap(picker.jellyexplain);
		Assert.False(picker.jellyexplain.active);
		Play.Tap(picker.perryarea);
		Assert.Equal(3, datapipe.character);
	}

	[Fact]
	public void OptionsToggleAndShowTheCharacterGallery()
	{
		Play.Start();
		var options = Play.Get<option>("OPTION");
		Play.Tap(Play.Get<starting>("STARTING").option);
		Assert.True(options.bgm[1].active && options.audio.isPlaying);
		// Turning music off sets option[0] to -1, shows the other toggle and stops the OPTION
		// object's AudioSource.
		Play.Tap(options.bgm[1]);
		Assert.Equal(-1, datapipe.option[0]);
		Assert.True(options.bgm[0].active);
		Assert.False(options.audio.isPlaying);
		Play.Tap(options.se[1]);
		Play.Tap(options.anima[1]);
		Assert.Equal(new[] {-1, -1, -1}, datapipe.option);
		Play.Tap(options.charintro);
		Assert.True(options.introcharacter.active);
		// The gallery wraps: left from picture 0 gives charactertex3, right returns to
		// charactertex0.
		Play.Tap(options.buttonleft);
		Assert.Equal("charactertex3", options.introcharacter.texture.name);
		Play.Tap(options.buttonright);
		Assert.Equal("charactertex0", options.introcharacter.texture.name);
		Play.Tap(options.buttonback_);
		Assert.False(options.introcharacter.active);
		Assert.True(options.buttonBack.active);
	}

	[Fact]
	public void TheActivityHandsBackTheSavedProgressAndNfcTags()
	{
		// The fifteen values fill the stages five a world: value 1 is stages[0,1] = 2, value 5 is
		// stages[1,0] = 1, value 2 (1) shows grades1 on star 2, and value 3 (0) unlocks icon 3.
		Play.Start(saved: "3,2,1,0,-1,1,-1,-1,-1,-1,-1,-1,-1,-1,-1,");
		Assert.Equal(2, datapipe.stages[0, 1]);
		Assert.Equal(1, datapipe.stages[1, 0]);
		// Stars stay hidden until the picker opens.
		Assert.False(Play.Get<stage>("STAGE").stagestar[0].active);
		Play.Tap(Play.Get<starting>("STARTING").play);
		Assert.True(Play.Get<stage>("STAGE").stagestar[2].active);
		Assert.Equal("grades1", Play.Get<stage>("STAGE").stagestar[2].texture.name);
		Assert.Equal("unlockedtex", Play.Get<stage>("STAGE").stageicon[3].texture.name);
		Play.Tap(Play.Get<stage>("STAGE").buttonback);
		Activity.Send("characterNFC", "perry");
		// On the title an NFC tag changes nothing; only the character picker takes it, after one
		// frame, and draws the name.
		Assert.Equal(0, datapipe.character);
		Play.Tap(Play.Get<starting>("STARTING").setcharacter);
		Activity.Send("characterNFC", "ruru");
		Engine.Frame();
		Assert.Equal(1, datapipe.character);
		Assert.Contains("drawn label \"ruru\"", Engine.Show());
	}
}
