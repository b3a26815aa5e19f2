// Stand-in for the Unity player loop and its services: scenes and frames, messages, coroutines,
// Time, Screen, Debug, Application, Resources, PlayerPrefs, Input, WWW, textures, sound and
// particles. One Engine.Frame() call runs one frame of 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>The host's part: the scenes and assets the player registers, and the frame loop.</summary>
	public static class Engine
	{
		internal static List<GameObject> live = new List<GameObject>();
		internal static bool buildingAssets;
		static bool buildingScene;
		static List<Component> toAwake = new List<Component>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> destroyLater = new List<KeyValuePair<Object, float>>();
		static string pendingLevel;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		public static bool quit;

		public static void AddScene(string name, Action build) { scenes[name] = build; }
		/// <summary>Builds an asset out of the scene (a prefab, a clip) for Resources.Load.</summary>
		public static void AddAsset(string path, Func<Object> build)
		{
			buildingAssets = true;
			try { assets[path] = build(); }
			finally { buildingAssets = false; }
		}
		public static IEnumerable<GameObject> Roots { get { return live.Where(g => g.transform.parent == null).ToArray(); } }

		public static void LoadScene(string name)
		{
			foreach (GameObject g in live.ToArray()) g.Remove();
			coroutines.Clear();
			destroyLater.Clear();
			Physics.contacts.Clear();
			Application.loadedLevelName = name;
			if (!scenes.ContainsKey(name))
			{
				Debug.Log("Level '" + name + "' couldn't be loaded");
				return;
			}
			buildingScene = true;
			try { scenes[name](); }
			finally { buildingScene = false; }
			Component[] all = toAwake.ToArray();
			toAwake.Clear();
			foreach (Component c in all) Awaken(c);
		}

		internal static void Awaken(GameObject g)
		{
			foreach (Component c in g.components.ToArray()) Awaken(c);
			foreach (Transform child in g.transform.children.ToArray()) Awaken(child.gameObject);
		}
		internal static void Awaken(Component c)
		{
			if (buildingScene) { toAwake.Add(c); return; }
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			Send(c, "Awake", null);
		}

		static void Broadcast(string message)
		{
			foreach (GameObject g in live.ToArray())
			{
				foreach (Component c in g.components.ToArray())
				{
					if (c.destroyed || !c.started) continue;
					Send(c, message, null);
				}
			}
		}

		/// <summary>One frame: Start, FixedUpdate, physics, Update, coroutines, LateUpdate, then the
		/// frame's end (delayed destroys, input, a level asked for).</summary>
		public static void Frame()
		{
			foreach (GameObject g in live.ToArray())
			{
				foreach (Component c in g.components.ToArray())
				{
					if (c.started || c.destroyed || !c.awoken) continue;
					c.started = true;
					Send(c, "Start", null);
				}
			}
			// FixedUpdate runs exactly once per frame here, before a single physics step. Unity
			// runs it zero or more times a frame on its own fixed timestep.
			Broadcast("FixedUpdate");
			Physics.Step(Time.deltaTime);
			Broadcast("Update");
			foreach (Coroutine co in coroutines.ToArray()) co.Step();
			coroutines.RemoveAll(co => co.done);
			Broadcast("LateUpdate");
			Time.time += Time.deltaTime;
			Time.frameCount++;
			foreach (var d in destroyLater.Where(d => d.Value <= Time.time).ToArray())
			{
				destroyLater.Remove(d);
				Object.Destroy(d.Key);
			}
			Input.EndFrame();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		internal static void LoadLevel(string name) { pendingLevel = name; }
		internal static void DestroyLater(Object o, float t) { destroyLater.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

		/// <summary>Calls a message by name, private ones too; an exception is logged and the frame
		/// goes on.</summary>
		internal static void Send(Component c, string name, object value)
		{
			Type type = c.GetType();
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
				{
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				}
				methods[key] = m;
			}
			if (m == null) return;
			try { m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { value } : null); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
		}
		internal static void LogException(Exception e)
		{
			string at = (e.StackTrace ?? "").Split('\n').FirstOrDefault() ?? "";
			Debug.Log(e.GetType().Name + ": " + e.Message + " " + at.Trim());
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			co.Advance();
			if (!co.done) coroutines.Add(co);
			return co;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		object waiting;
		float resumeAt;
		int yieldFrame;

		internal void Advance()
		{
			try { done = !routine.MoveNext(); }
			catch (Exception e) { Engine.LogException(e); done = true; }
			if (done) return;
			waiting = routine.Current;
			yieldFrame = Time.frameCount;
			if (waiting is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)waiting).seconds;
		}
		internal void Step()
		{
			if (done) return;
			if (owner == null) { done = true; return; }
			if (waiting is WaitForSeconds && Time.time + Time.deltaTime / 2 < resumeAt) return;
			if (waiting is WWW)
			{
				WWW www = (WWW)waiting;
				if (!www.isDone) www.Wait();
				if (!www.isDone) return;
				if (www.error != null) Debug.Log("WWW " + www.url + " failed: " + www.error);
			}
			if (waiting is Coroutine && !((Coroutine)waiting).done) return;
			if (waiting == null && yieldFrame == Time.frameCount) return;
			Advance();
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float deltaTime { get { return 1f / 60f; } }
		public static float time;
		public static int frameCount;
	}

	public static class Screen
	{
		/// <summary>
		/// Always 800 by 480 here, whereas Unity reports the real screen or window size.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void Quit() { Debug.Log("Application.Quit"); Engine.quit = true; }
		/// <summary>
		/// Only logs the URL here. Unity opens it in the system browser or matching app.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Object o;
			return Engine.assets.TryGetValue(path, out o) ? o : null;
		}
	}

	/// <summary>Kept as key=value lines in the file PLAYERPREFS names, else PlayerPrefs.txt in the
	/// working folder; read on each get, written on each set.</summary>
	public static class PlayerPrefs
	{
		public static string file = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
		static Dictionary<string, string> Read()
		{
			Dictionary<string, string> d = new Dictionary<string, string>();
			if (!File.Exists(file)) return d;
			foreach (string line in File.ReadAllLines(file))
			{
				int i = line.IndexOf('=');
				if (i > 0) d[line.Substring(0, i)] = line.Substring(i + 1);
			}
			return d;
		}
		static void Write(string key, string value)
		{
			Dictionary<string, string> d = Read();
			d[key] = value;
			File.WriteAllLines(file, d.Select(p => p.Key + "=" + p.Value));
		}
		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Read().TryGetValue(key, out v) ? v : defaultValue;
		}
		public static int GetInt(string key, int defaultValue)
		{
			int i;
			return int.TryParse(GetString(key, null), out i) ? i : defaultValue;
		}
		public static void SetString(string key, string value) { Write(key, value); }
		public static void SetInt(string key, int value) { Write(key, value.ToString()); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	/// <summary>
	/// Only two key codes exist here, so Player's key command accepts only A or UpArrow. Any other
	/// name makes Enum.Parse throw, while Unity defines many more codes.
	/// </summary>
	public enum KeyCode { A, UpArrow }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>The touch screen: fed by the player and the tests with Press, Lift and Key before a
	/// frame. The first touch is mirrored as mouse button 0.</summary>
	public static class Input
	{
		static List<Touch> touches = new List<Touch>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static Vector3 mouse;

		public static void Press(int fingerId, float x, float y)
		{
			int i = touches.FindIndex(t => t.fingerId == fingerId);
			Touch touch = new Touch { fingerId = fingerId, position = new Vector2(x, y), phase = TouchPhase.Began };
			if (i < 0) touches.Add(touch);
			else { touch.phase = TouchPhase.Moved; touches[i] = touch; }
		}
		public static void Lift(int fingerId)
		{
			int i = touches.FindIndex(t => t.fingerId == fingerId);
			if (i < 0) return;
			Touch touch = touches[i];
			touch.phase = TouchPhase.Ended;
			touches[i] = touch;
		}
		public static void Key(KeyCode key) { keys.Add(key); }
		internal static void EndFrame()
		{
			if (touches.Count > 0) mouse = touches[0].position;
			touches.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < touches.Count; i++)
			{
				Touch t = touches[i];
				t.phase = TouchPhase.Stationary;
				touches[i] = t;
			}
			keys.Clear();
		}

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && touches.Count > 0 && touches[0].phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && touches.Count > 0 && touches[0].phase == TouchPhase.Ended; }
		public static Vector3 mousePosition { get { return touches.Count > 0 ? (Vector3)touches[0].position : mouse; } }
	}

	/// <summary>A real HTTP GET with System.Net.Http, which honours http_proxy.</summary>
	public class WWW
	{
		internal string url;
		Task<byte[]> task;
		public WWW(string url)
		{
			this.url = url;
			// As in Unity, a malformed URL is an error of the request, not an exception.
			try { task = new HttpClient().GetByteArrayAsync(url); }
			catch (InvalidOperationException e) { task = Task.FromException<byte[]>(e); }
		}
		bool waited;
		public bool isDone { get { return task.IsCompleted; } }
		/// <summary>Frames are not paced in real time, so a coroutine's first look at a download
		/// waits up to 5 s for it.</summary>
		internal void Wait()
		{
			if (waited) return;
			waited = true;
			try { task.Wait(5000); }
			catch (AggregateException) { }
		}
		public string error { get { return task.IsFaulted ? task.Exception.InnerException.Message : null; } }
		public byte[] bytes { get { return task.Status == TaskStatus.RanToCompletion ? task.Result : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		/// <summary>Takes the image's size from its PNG header.</summary>
		public void LoadImageIntoTexture(Texture2D tex)
		{
			byte[] b = bytes;
			// Only reads the size of PNG data, taken big-endian from the IHDR chunk, and stores no
			// pixels. Unity decodes PNG and JPG images into the texture.
			if (b.Length < 24 || b[1] != 'P' || b[2] != 'N' || b[3] != 'G') return;
			tex.width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
			tex.height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public enum TextureFormat { ARGB32 }

	public class Texture2D : Texture
	{
		/// <summary>
		/// format and mipmap are ignored and no pixel data is made here. Unity builds a texture of
		/// that format, with mipmaps if asked.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip reports 1 s here, so SoundEffect destroys its object one second after Play.
		/// Unity gives the clip's real duration.
		/// </summary>
		public float length = 1;
	}

	/// <summary>No sound card: Play logs the clip's name.</summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		public void Play()
		{
			isPlaying = true;
			Debug.Log("AudioSource.Play " + (clip == null ? name : clip.name) + " volume " + volume + " pitch " + pitch);
		}
		public void Stop() { isPlaying = false; }
	}

	/// <summary>No renderer: a colliding one (like Unity's Collision module) sends
	/// OnParticleCollision each frame to the first solid box straight below it while it plays.</summary>
	public class ParticleSystem : Component
	{
		public bool collision;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Does nothing here. Unity's Clear removes the particles already emitted.
		/// </summary>
		public void Clear() { }
	}
}
