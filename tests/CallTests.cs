/*
 * Tests the plane's direct calls and the saved settings. It covers Shot, Reset and DestroyPlane,
 * the targets' Reset, the preference file read and written by GameData, and the speed log of the
 * ribodyTest scene. Each test loads its scene through Game and drives it with Play scripts between
 * direct calls and field changes.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CallTests
{
	[Fact]
	public void ShotFiresAMissileOnlyAtAFireInRange()
	{
		Game.Load("Loading");
		Game.Play("wait 0.1");
		plane p = Game.Plane;
		// With no fire in range, Shot must spawn no missile.
		p.Shot();
		Game.Play("wait 0.1");
		Assert.Null(GameObject.Find("dan(Clone)"));
		p.Stop();
		// Stopping the plane and putting it 60 units short of the fire point brings a fire into
		// the firecube's range.
		p.transform.position = new Vector3(0, 40, 740);
		Game.Play("wait 0.1");
		GameObject fire = p.firecube.target;
		Assert.NotNull(fire);
		p.Shot();
		Assert.NotNull(GameObject.Find("dan(Clone)"));
		Assert.Contains("ps_Rocket", Game.log.ToString());
		Game.Play("wait 0.5");
		// Uses == rather than Assert.Null because a destroyed object is still a live C# reference;
		// only Unity's overloaded == reports it as gone.
		Assert.True(fire == null);
		Assert.Null(GameObject.Find("dan(Clone)"));
	}

	[Fact]
	public void ResetsRestoreThePlaneAndTheTargets()
	{
		Game.Load("Loading");
		// The view button puts the camera into first-person view, so Reset has to turn isfrist
		// back off.
		Game.Play("wait 0.1\ntap viewButton\nwait 0.1");
		plane p = Game.Plane;
		p.DestroyPlane();
		Game.Play("wait 0.2");
		Assert.NotNull(GameObject.Find("firingEffect"));
		// After the crash the third-person camera is no longer parented to the plane; Reset must
		// reattach it.
		Assert.NotEqual(p.transform, p.ThirdCamera.transform.parent);
		p.Reset();
		Assert.Equal(new Vector3(0, 2, 0), p.transform.position);
		Assert.Equal("landing", p.state);
		Assert.All(p.hitBoxList, box => Assert.True(box.collider.isTrigger && !box.ishit));
		Assert.Null(GameObject.Find("firingEffect"));
		Assert.Equal(p.transform, p.ThirdCamera.transform.parent);
		Assert.False(p.ThirdCamera.GetComponent<ThirdCameraCtrl>().isfrist);

		GameMissonTarget ring = Game.Get<GameMissonTarget>("ring1");
		Vector3 ringAt = ring.transform.position;
		p.transform.position = ringAt;
		Game.Play("wait 1.2");
		Assert.True(ring.isOver);
		ring.Reset();
		Assert.Equal(Color.white, ring.renderer.material.color);
		Assert.Equal(Vector3.one, ring.transform.localScale);
		Assert.Equal(ringAt, ring.transform.position);
		Assert.False(ring.isOver || ring.isNow);
		GameMissonTarget stop = Game.Get<GameMissonTarget>("StopPoint");
		// StopPoint is moved and marked over so that Reset has both to undo: it must return to its
		// fixed spot at z 1500.
		stop.transform.position += Vector3.up;
		stop.isOver = true;
		stop.Reset();
		Assert.Equal(new Vector3(0, 0, 1500), stop.transform.position);
		Assert.False(stop.isOver);
		GameMissonTarget firePoint = Game.Get<GameMissonTarget>("fire");
		// With targetName set to FirePoint, Reset treats the object as the fire point: scale back
		// to one, position to (0, 1, 800) and lock cleared.
		firePoint.targetName = "FirePoint";
		firePoint.transform.position += Vector3.up;
		firePoint.transform.localScale = Vector3.zero;
		firePoint.islock = true;
		firePoint.Reset();
		Assert.Equal(Vector3.one, firePoint.transform.localScale);
		Assert.Equal(new Vector3(0, 1, 800), firePoint.transform.position);
		Assert.False(firePoint.islock);
	}

	[Fact]
	public void SavedSettingsAreReadWrittenAndObeyed()
	{
		// Settings are parsed case-sensitively: GameMusic=True gives on, but lowercase true for
		// GameSound gives off. The stars 3 + 4 give allstars 7, so the levelstars21 entry is not
		// counted.
		File.WriteAllText(Game.Prefs, "GameMusic=True\nGameSound=true\nlevelstars1=3\nlevelstars20=4\nlevelstars21=9\n");
		GameData.LoadData();
		Assert.True(GameData.isMusicOn);
		Assert.False(GameData.isSoundOn);
		Assert.Equal(1, PlayerPrefs.GetInt("level1", 0));
		GameData.isMusicOn = false;
		GameData.isSoundOn = true;
		GameData.SaveData();
		Assert.Equal("False", PlayerPrefs.GetString("GameMusic", null));
		Assert.Equal("True", PlayerPrefs.GetString("GameSound", null));
		Assert.Equal(7, PlayerPrefs.GetInt("allstars", 0));
		File.WriteAllText(Game.Prefs, "");
		// An empty file falls back to music and sound both on.
		GameData.LoadData();
		Assert.True(GameData.isMusicOn && GameData.isSoundOn);

		// With sound off, the music still plays, but neither the engine sound nor any ps_ effect
		// is played, even through a crash.
		File.WriteAllText(Game.Prefs, "GameSound=False\n");
		Game.Load("Loading");
		Game.Play(Game.TakeOff);
		Game.Plane.DestroyPlane();
		Game.Play("wait 2");
		Assert.Contains("AudioSource.Play music", Game.log.ToString());
		Assert.DoesNotContain("AudioSource.Play fly", Game.log.ToString());
		Assert.DoesNotContain("ps_", Game.log.ToString());
		File.WriteAllText(Game.Prefs, "GameMusic=False\n");
		Game.Load("Loading");
		Game.Play("wait 0.1");
		Assert.DoesNotContain("AudioSource.Play music", Game.log.ToString());
		Assert.Contains("AudioSource.Play fly", Game.log.ToString());
		File.WriteAllText(Game.Prefs, "");
	}

	[Fact]
	public void RibodyTestSpeedGrowsEachPhysicsStep()
	{
		Game.Load("ribodyTest");
		Game.Play("wait 0.1");
		// The scene logs one speed per line; the 0.1 s wait yields six entries, each larger than
		// the one before.
		float[] speeds = Game.log.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Select(float.Parse).ToArray();
		Assert.Equal(6, speeds.Length);
		for (int i = 1; i < speeds.Length; i++) Assert.True(speeds[i] > speeds[i - 1]);
	}
}
