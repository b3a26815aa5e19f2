/*
 * Tests the title menu and the help pages. Each case loads MainPage, taps a button and checks
 * which panel has moved to the origin. It also checks the store link and quit in the log and
 * engine state, and the help pager's buttons, drag snapping and reset on reopen.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void TitleMenuButtonsBringTheirPagesOpenTheStoreAndQuit()
	{
		Game.Load("MainPage");
		Game.Play("tap startButton\nwait 0.6");
		Assert.Equal(Vector3.zero, Game.Pos("LevelSelect"));
		// Start brings level select to the origin and moves the title panel up to y 480.
		Assert.Equal(new Vector3(0, 480, 0), Game.Pos("GameStart"));
		Game.Load("MainPage");
		Game.Play("tap settingButton\nwait 0.6");
		Assert.Equal(Vector3.zero, Game.Pos("GameSetting"));
		Game.Load("MainPage");
		Game.Play("tap helpButton\nwait 0.6");
		Assert.Equal(Vector3.zero, Game.Pos("Help"));
		Game.Load("MainPage");
		Game.Play("tap moregamesButton\ntap exitButton\nwait 1");
		Assert.Contains("Application.OpenURL market://", Game.log.ToString());
		Assert.Contains("Application.Quit", Game.log.ToString());
		Assert.True(Engine.quit);
	}

	[Fact]
	public void HelpPagesStepSnapAndLeave()
	{
		Game.Load("MainPage");
		Game.Play("tap helpButton\nwait 0.6");
		GameHelp help = Game.Get<GameHelp>("Help");
		// On the first help page the left button is hidden.
		Assert.Equal(Vector3.zero, Game.Scale("leftButton"));
		Game.Play("tap rightButton\nwait 1.1\ntap rightButton\nwait 1.1");
		Assert.Equal(2, help.current);
		// Pages are 800 apart, so page 2 sits at -1600.
		Assert.Equal(-1600, Game.Pos("page").x, 1);
		Assert.Equal(Vector3.zero, Game.Scale("rightButton"));
		Game.Play("tap leftButton\nwait 1.1");
		Assert.Equal(1, help.current);
		Assert.Equal(-800, Game.Pos("page").x, 1);
		// More than half a page snaps to the next page; a short drag snaps back.
		Game.Play("touch 0 700 200\ntouch 0 400 200\ntouch 0 250 200\nlift 0\nwait 1.1");
		Assert.Equal(2, help.current);
		// A 200 drag the other way is under half a page, so the pager snaps back to page 2.
		Game.Play("touch 0 200 200\ntouch 0 400 200\nlift 0\nwait 1.1");
		Assert.Equal(2, help.current);
		Assert.Equal(-1600, Game.Pos("page").x, 1);
		Game.Play("tap backButton\nwait 0.6");
		Assert.Equal(Vector3.zero, Game.Pos("GameStart"));
		Game.Play("tap helpButton\nwait 0.6");
		// Reopening help starts again at page 0.
		Assert.Equal(0, help.current);
		Assert.Equal(0, Game.Pos("page").x, 1);
		Game.Play("tap playButton\nwait 0.6");
		Assert.Equal(Vector3.zero, Game.Pos("LevelSelect"));
	}
}
