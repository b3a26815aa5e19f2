/*
 * Tests flying through touch scripts: the throttle stick near x 700 and the joystick near x 80,
 * with rest heights 100 and 48. The tests take off, turn and land the plane, follow the mission
 * from the rings through the fires to the stop point, and cover every ending. They also check that
 * pause halts the plane and that the view and reset buttons work only in play. Each step is a Play
 * script followed by asserts on the scene objects, the plane's state and the log.
 */
using UnityEngine;
using Xunit;

public class FlightTests
{
	[Fact]
	public void StickTakesOffAndJoystickFliesAndTurns()
	{
		Game.Load("Loading");
		plane p = Game.Plane;
		FlyUICtrl ui = Game.Get<FlyUICtrl>("a_FlyUICamera");
		// 15 above rest is inside the stick's dead zone.
		Game.Play("touch 1 700 100\ntouch 1 700 115");
		Assert.Equal(0, ui.barState.y);
		// Pushing the stick to 140 and holding it 7.2 s brings the plane to a flySpeed of 60 and
		// into the flight state.
		Game.Play("touch 1 700 140\nwait 7.2");
		Assert.Equal(60, p.flySpeed);
		Assert.Equal("flight", p.state);
		Assert.True(p.transform.position.y > 4);
		// The joystick is pushed forward and right (80,48 to 130,98), so the plane moves ahead and
		// its heading grows.
		Game.Play("lift 1\ntouch 2 80 48\ntouch 2 130 98\nwait 3");
		Assert.True(p.transform.position.z > 30);
		float heading = p.transform.eulerAngles.y;
		Assert.True(heading > 1);
		// The radar's z rotation follows the plane's heading to two decimal places.
		Assert.Equal(heading, GameObject.Find("ragder").transform.eulerAngles.z, 2);
		// The height readout is the plane's height truncated to an int.
		Assert.Equal(((int)p.transform.position.y).ToString(), Game.Get<tk2dTextMesh>("heightText").text);
		Assert.True(Game.Mission.time < 170);
		Assert.Equal("Time:" + (int)Game.Mission.time + "s", Game.Get<tk2dTextMesh>("timetext").text);

		// On the ground, throttle after reverse drives forward again, and a touchdown faster than
		// flySpeedMax does not steer the front wheels against the joystick.
		Game.Load("Loading");
		p = Game.Plane;
		// Reverse (60) for 1 s, then throttle (140) for 2 s, must leave the plane moving forward
		// again.
		Game.Play("touch 1 700 100\ntouch 1 700 60\nwait 1\ntouch 1 700 140\nwait 2\nlift 1");
		Assert.True(p.rigidbody.velocity.z > 0);
		Game.Play("touch 2 80 48\ntouch 2 30 48\nwait 0.5");
		p.transform.position += Vector3.up;
		// Sets up a touchdown faster than flySpeedMax while the joystick is held left, so the
		// wheel angle must not go positive.
		p.rigidbody.velocity = new Vector3(0, -25, 60);
		Game.Play("wait 0.1");
		Assert.True(p.fw1.steerAngle <= 0);
	}

	[Fact]
	public void MissionFromRingsThroughFiresToLandingWins()
	{
		Game.Load("Loading");
		// Taking off and flying forward 8.5 s passes both rings. Each ring rings the bell at a
		// higher pitch, 1.1 and then 1.2.
		Game.Play(Game.TakeOff + Game.Forward + "wait 8.5");
		Assert.Equal(new Color(1, 0, 0, 1), Game.Get<Renderer>("ring2").material.color);
		Assert.Equal(0, Game.Scale("ring1").x);
		Assert.Contains("ps_Bell volume 1 pitch 1.1", Game.log.ToString());
		Assert.Contains("ps_Bell volume 1 pitch 1.2", Game.log.ToString());
		Assert.Equal("fire", Game.Mission.nowTarget.targetName);
		Game.Play(Game.Climb + "wait 4.6");
		// After the climb, the height bar sits at -313 and the warning sound plays.
		Assert.Equal(-313, GameObject.Find("heightBar").transform.localPosition.x, 1);
		Assert.Contains("AudioSource.Play warning", Game.log.ToString());
		Assert.Equal(Vector3.one, Game.Scale("shotButton"));
		Game.Play("tap shotButton\nwait 1");
		tk2dClippedSprite meter = Game.Get<tk2dClippedSprite>("cao");
		// One shot draws down the meter: its clip has moved past 0.3 and its green has dropped
		// below 0.7.
		Assert.True(meter.ClipRect.x > 0.3f && meter.color.g < 0.7f);
		Game.Play("wait 6");
		Assert.Null(GameObject.Find("fire1"));
		Assert.Null(GameObject.Find("fire2"));
		// With both fires out, the height bar moves to -418 and the stop point becomes the target.
		Assert.Equal(-418, GameObject.Find("heightBar").transform.localPosition.x, 1);
		Assert.Equal("StopPoint", Game.Mission.nowTarget.targetName);
		// Pulling the joystick below its rest (to -2), then descending and letting go, lands the
		// plane for the win.
		Game.Play("touch 2 80 -2\n" + Game.Descend + "wait 4\nlift 1\nlift 2\nwait 6");
		Assert.Equal("landing", Game.Plane.state);
		Assert.Equal(Vector3.one, Game.Scale("winPanel"));
		Assert.Contains("ps_Win", Game.log.ToString());
		plane landed = Game.Plane;
		Game.Play("tap winRetryButton\nwait 0.1");
		// Retry reloads the scene, so the plane is a new instance.
		Assert.NotSame(landed, Game.Plane);
	}

	[Fact]
	public void TargetsCountOnlyInTheirOrder()
	{
		Game.Load("Loading");
		Game.Play("wait 0.1");
		// Reaching ring2 before ring1 does not count; only ring1 moves the mission on to ring2.
		Game.Plane.transform.position = Game.Pos("ring2");
		Game.Play("wait 0.1");
		Assert.False(Game.Get<GameMissonTarget>("ring2").isOver);
		Game.Plane.transform.position = Game.Pos("ring1");
		Game.Play("wait 0.1");
		Assert.Equal("ring2", Game.Mission.nowTarget.name);
	}

	[Fact]
	public void CrashesWaterTimeAndEmptyMeterEndTheGame()
	{
		Game.Load("Loading");
		// Descending soon after take-off crashes the plane, which shrinks to zero within 2.5 s and
		// shows the t_go3 tip.
		Game.Play(Game.TakeOff + Game.Forward + "wait 3\n" + Game.Descend + "wait 2");
		Assert.Equal("destroying", Game.Plane.state);
		Game.Play("wait 2.5");
		Assert.Equal(Vector3.zero, Game.Plane.transform.localScale);
		Assert.Equal("t_go3", Game.Sprite("tip"));
		Game.Play("tap goRetryButton\nwait 0.1");
		Assert.Equal("landing", Game.Plane.state);

		// A hit box on a fire (layer 0) crashes; one in a ring's zone (layer 11) does not.
		Game.Plane.transform.position = Game.Pos("ring1");
		Game.Play("wait 0.1");
		Assert.Equal("landing", Game.Plane.state);
		Game.Plane.transform.position = Game.Pos("fire1") + new Vector3(0, 1, -4);
		Game.Play("wait 0.1");
		Assert.Equal("destroying", Game.Plane.state);

		Game.Load("Loading");
		// A long flight forward followed by a descent ends in the water, with the same t_go3 tip.
		Game.Play(Game.TakeOff + Game.Forward + "wait 55\n" + Game.Descend + "wait 3");
		Assert.Contains("ps_Water", Game.log.ToString());
		Game.Play("wait 1.5");
		Assert.Equal("t_go3", Game.Sprite("tip"));

		Game.Load("Loading");
		// With the clock run out, the tip is t_go2, and the level button goes to level select on
		// MainPage.
		Game.Mission.time = 0.1f;
		Game.Play("wait 0.3");
		Assert.Equal("t_go2", Game.Sprite("tip"));
		Game.Play("tap goLevelButton\nwait 0.1");
		Assert.Equal("MainPage", Application.loadedLevelName);
		Assert.Equal(Vector3.zero, Game.Pos("LevelSelect"));

		Game.Load("Loading");
		// After the one shot and 3.5 s more, both fires are still listed and the tip is t_go1.
		Game.Play(Game.TakeOff + Game.Forward + "wait 8.5\n" + Game.Climb + "wait 0.5\ntap shotButton\nwait 3.5");
		Assert.Equal(2, GameObject.Find("fire").GetComponent<GameMissonTarget>().firelist.Count);
		Assert.Equal("t_go1", Game.Sprite("tip"));
	}

	[Fact]
	public void PauseStopsAndItsButtonsResumeReloadAndOpenMenus()
	{
		Game.Load("Loading");
		Game.Play(Game.TakeOff);
		plane p = Game.Plane;
		// The menu button pauses the game: the plane turns kinematic, the button shows t_play and
		// the stop panel slides in.
		Game.Play("tap menuButton\nwait 0.6");
		Vector3 at = p.transform.position;
		Assert.True(GameData.isStop && p.rigidbody.isKinematic);
		Assert.Equal("t_play", Game.Sprite("menuButton"));
		Assert.Equal(0, GameObject.Find("stopPanel").transform.localPosition.y, 1);
		Game.Play("wait 1");
		// While paused, the plane does not move at all.
		Assert.Equal(at, p.transform.position);
		Game.Play("tap continueButton\nwait 0.5");
		Assert.False(GameData.isStop);
		Assert.Equal("t_stop", Game.Sprite("menuButton"));
		Assert.Equal(Vector3.zero, Game.Scale("stopMenu"));
		// Continue resumes the game: the stop menu hides and the plane moves again.
		Assert.NotEqual(at, p.transform.position);
		Game.Play("tap menuButton\nwait 0.6\ntap retryButton\nwait 0.1");
		Assert.NotSame(p, Game.Plane);
		Game.Play("tap menuButton\nwait 0.6\ntap settingButton\nwait 0.1");
		Assert.Equal(Vector3.zero, Game.Pos("GameSetting"));
		Game.Load("Loading");
		Game.Play("tap menuButton\nwait 0.6\ntap levelButton\nwait 0.1");
		Assert.Equal(Vector3.zero, Game.Pos("LevelSelect"));
	}

	[Fact]
	public void ViewAndResetButtonsActOnlyInPlay()
	{
		Game.Load("Loading");
		Game.Play("wait 0.1");
		plane p = Game.Plane;
		ThirdCameraCtrl view = Game.Get<ThirdCameraCtrl>("ThirdCamera");
		// The view button switches to first-person view (camera at 0,1,1, cabin2 at 0); key A
		// switches back to 0,8,-25.
		Game.Play("tap viewButton\nwait 1.1");
		Assert.True(view.isfrist);
		Assert.Equal(new Vector3(0, 1, 1), view.transform.localPosition);
		Assert.Equal(0, GameObject.Find("cabin2").transform.localPosition.y, 1);
		Game.Play("key A\nwait 1.1");
		Assert.False(view.isfrist);
		Assert.Equal(new Vector3(0, 8, -25), view.transform.localPosition);
		Assert.Equal(-482.3f, GameObject.Find("cabin2").transform.localPosition.y, 1);
		p.transform.eulerAngles = new Vector3(0, 0, 30);
		// The reset button levels a 30° roll back to zero.
		Game.Play("tap planeResetButton\nwait 0.6");
		Assert.Equal(0, p.transform.eulerAngles.z, 1);

		Game.Play("tap menuButton");
		p.transform.eulerAngles = new Vector3(0, 0, 30);
		// While paused, neither view nor reset acts; the last tap unpauses before the asserts.
		Game.Play("tap viewButton\ntap planeResetButton\nwait 0.6\ntap menuButton");
		Assert.False(view.isfrist);
		Assert.Equal(30, p.transform.eulerAngles.z, 1);
		p.DestroyPlane();
		// Once the plane is destroying, the view button is ignored.
		Game.Play("wait 0.1\ntap viewButton");
		Assert.Equal("destroying", p.state);
		Assert.False(view.isfrist);
	}
}
