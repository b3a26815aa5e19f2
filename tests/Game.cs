/*
 * Drives the static engine for the tests from one shared entry point. The static constructor
 * registers the scenes, points HttpClient at a proxy with no ad server and gives PlayerPrefs a
 * temp file. Load clears leftover touches, runs one frame, resets quit and sends console output
 * into a fresh log before it loads a scene. Play runs each line of a script as a player command.
 * The helpers look objects up by name. Tests must not run in parallel because they share this
 * state.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The engine is static: each test loads its scene as the player builds it, drives it
/// with the player's commands and reads the log.</summary>
static class Game
{
	/// <summary>
	/// A loopback proxy with no ad server behind it, so ad requests fail unless a test starts one.
	/// </summary>
	public static readonly IWebProxy NoAdServer = new WebProxy("http://127.0.0.1:9");
	public static StringWriter log;
	public static readonly string Prefs = Path.GetTempFileName();
	/// <summary>
	/// Throttle from 100 to 140, held 7.2 s until airborne, then the stick is let go.
	/// </summary>
	public const string TakeOff = "touch 1 700 100\ntouch 1 700 140\nwait 7.2\nlift 1\n";
	public const string Forward = "touch 2 80 48\ntouch 2 80 98\n";
	public const string Climb = "touch 1 700 100\ntouch 1 700 140\nwait 2\nlift 1\n";
	public const string Descend = "touch 1 700 100\ntouch 1 700 60\n";

	static Game()
	{
		Scenes.Register();
		HttpClient.DefaultProxy = NoAdServer;
		PlayerPrefs.file = Prefs;
	}

	public static void Load(string scene)
	{
		// Touches 0 to 9 are lifted and one frame is run, so no touch from the last test carries
		// into the new scene.
		for (int id = 0; id < 10; id++) Input.Lift(id);
		Engine.Frame();
		Engine.quit = false;
		log = new StringWriter();
		Console.SetOut(log);
		Engine.LoadScene(scene);
	}
	public static void Play(string input)
	{
		foreach (string line in input.Split('\n')) Player.Run(line);
	}
	/// <summary>
	/// Throws when no object has that name, so a missing object fails the test at once.
	/// </summary>
	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	public static Vector3 Pos(string name) { return GameObject.Find(name).transform.position; }
	public static plane Plane { get { return Get<plane>("GamePlane"); } }
	public static MissionCtrl Mission { get { return Get<MissionCtrl>("a_Mission"); } }
	public static string Sprite(string name) { return Get<tk2dSprite>(name).spriteName; }
	/// <summary>
	/// The world scale, so an object hidden by a parent scaled to zero reads as zero.
	/// </summary>
	public static Vector3 Scale(string name) { return GameObject.Find(name).transform.lossyScale; }
}
