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
		Engine.Wait(1);
		Assert.InRange(intro.scene01.pixelInset.x, -410, -390);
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
		Assert.True(GameObject.FindWithTag("SOUND0").audio.isPlaying);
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
		Assert.True(Activity.quitted);
	}
}
