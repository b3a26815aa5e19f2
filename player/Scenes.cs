// The scenes and assets that the game loads by name, built from the game's own classes. Unity
// would load these from its scene and prefab files; the art is blank.
using UnityEngine;

/// <summary>
/// Builds every scene and asset as GameObject trees in code. Register has to run before any scene
/// loads, because Engine.LoadScene finds scenes by name and Loading's Resources.Load calls read the
/// assets Register stored.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// AddAsset runs each builder at once and stores the result, so each asset is built a single
	/// time and every Resources.Load of its path returns that same object. AddScene only keeps the
	/// builder, which runs again on every load.
	/// </summary>
	public static void Register()
	{
		foreach (string name in new[] { "ps_hit", "ps_Explo", "ps_Water", "ps_Rocket", "ps_Lose", "ps_Win", "ps_Bell" })
		{
			// The foreach variable is new on each pass, so each lambda keeps its own name. For
			// example, Sound/ps_Win gives an empty clip named ps_Win.
			Engine.AddAsset("Sound/" + name, () => new AudioClip { name = name });
		}
		Engine.AddAsset("Effects/fire", () => Particles("fireEffect", false).gameObject);
		Engine.AddAsset("Effects/water", () => Particles("waterEffect", false).gameObject);
		Engine.AddAsset("GamePrafeb/dan", () => Make("dan", null, 0, 0, 0).AddComponent<Dan>().gameObject);
		Engine.AddAsset("GamePrafeb/a_FlyUICamera", FlyUICamera);
		Engine.AddAsset("housead", HouseAd);
		Engine.AddScene("MainPage", MainPage);
		Engine.AddScene("Loading", Loading);
		// AddScene takes an Action, so the component this lambda returns is discarded.
		Engine.AddScene("ribodyTest", () => Make("body", null, 0, 0, 0).AddComponent<Rigidbody>().gameObject.AddComponent<ribodyTest>());
	}

	/// <summary>
	/// The object is parented before it is placed, so x, y and z are offsets from the parent. With
	/// a null parent the object is a root and they are world coordinates.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x, float y, float z)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}
	/// <summary>
	/// Also moves the whole object to layer, overwriting any earlier layer. Returns the box so a
	/// caller can shift its center, as Target does.
	/// </summary>
	static BoxCollider Box(GameObject g, float w, float h, float d, bool trigger, int layer)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(w, h, d);
		box.isTrigger = trigger;
		g.layer = layer;
		return box;
	}
	static tk2dSprite Sprite(string name, GameObject parent, float x, float y, string sprite)
	{
		tk2dSprite s = Make(name, parent, x, y, 0).AddComponent<tk2dSprite>();
		s.SetSprite(sprite);
		return s;
	}
	/// <summary>
	/// The object and its sprite share one name, and Player's tap command finds buttons by that
	/// name. Each button gets a solid 80 by 60 by 10 box on layer 0.
	/// </summary>
	static tk2dButton Button(string name, GameObject parent, float x, float y)
	{
		GameObject g = Sprite(name, parent, x, y, name).gameObject;
		Box(g, 80, 60, 10, false, 0);
		return g.AddComponent<tk2dButton>();
	}
	static tk2dTextMesh Text(string name, GameObject parent, float x, float y)
	{
		return Make(name, parent, x, y, 0).AddComponent<tk2dTextMesh>();
	}
	/// <summary>
	/// The particle object starts as a root. Loading reparents some with Child, while the fire and
	/// water effect assets stay roots.
	/// </summary>
	static ParticleSystem Particles(string name, bool colliding)
	{
		ParticleSystem p = new GameObject(name).AddComponent<ParticleSystem>();
		p.collision = colliding;
		return p;
	}
	/// <summary>
	/// The clip is a fresh AudioClip named after the child rather than a Resources asset, so clips
	/// such as mie, fly or music need no AddAsset entry.
	/// </summary>
	static AudioSource Sound(GameObject parent, string clip)
	{
		AudioSource source = Make(clip, parent, 0, 0, 0).AddComponent<AudioSource>();
		source.clip = new AudioClip { name = clip };
		return source;
	}
	static GameObject Child(GameObject parent, Component c, float x, float y, float z)
	{
		c.transform.parent = parent.transform;
		c.transform.localPosition = new Vector3(x, y, z);
		return c.gameObject;
	}

	static void MainPage()
	{
		Make("GameData", null, 0, 0, 0).AddComponent<GameData>();
		GameObject ctrl = Make("MainPageCtrl", null, 0, 0, 0);
		ctrl.AddComponent<Camera>();
		SceneCtrl scene = ctrl.AddComponent<SceneCtrl>();

		GameObject start = Make("GameStart", ctrl, 0, 0, 0);
		GameStartMenuCtrl menu = start.AddComponent<GameStartMenuCtrl>();
		menu.startButton = Button("startButton", start, 0, 100);
		menu.settingButton = Button("settingButton", start, 0, 20);
		menu.helpButton = Button("helpButton", start, 0, -60);
		menu.exitButton = Button("exitButton", start, 0, -140);
		menu.moregamenbutton = Button("moregamesButton", start, 320, -190);
		// moregames gets the same tk2dButton the start menu holds.
		menu.moregamenbutton.gameObject.AddComponent<moregames>().button = menu.moregamenbutton;

		GameObject help = Make("Help", ctrl, 0, 0, 0);
		GameHelp gameHelp = help.AddComponent<GameHelp>();
		gameHelp.title = Sprite("title", help, 0, 200, "t_help");
		gameHelp.page = Make("page", help, 0, -20, 0);
		gameHelp.pages = new GameObject[3];
		// Each help page sits one screen width right of the last: at 800 pixels wide, help1 is at
		// x 0, help2 at 800 and help3 at 1600.
		for (int i = 0; i < 3; i++) gameHelp.pages[i] = Sprite("help" + (i + 1), gameHelp.page, i * Screen.width, 0, "help" + (i + 1)).gameObject;
		gameHelp.leftButton = Button("leftButton", help, -350, 0);
		gameHelp.rightButton = Button("rightButton", help, 350, 0);
		gameHelp.backButton = Button("backButton", help, -340, 200);
		gameHelp.playButton = Button("playButton", help, 340, 200);

		GameObject levels = Make("LevelSelect", ctrl, 0, 0, 0);
		Sprite("levelTitle", levels, 0, 200, "t_level");
		GameObject setting = Make("GameSetting", ctrl, 0, 0, 0);
		Sprite("settingTitle", setting, 0, 200, "t_setting");
		// SceneCtrl finds pages by these object names. Its Start puts the page LoadPage asked for
		// (GameStart by default) at the origin and the others at OffScreen(down), which is (0,
		// -480, 0) on an 800 by 480 screen.
		scene.pages = new[] { start, help, levels, setting };
	}

	/// <summary>The flight level: the plane on a runway, the mission, the ground, and the water
	/// beyond the ground's end. The plane's parts and the targets' zones are on layer 11.</summary>
	static void Loading()
	{
		// LoadScene removes every live object before building, so each scene makes its own
		// GameData.
		Make("GameData", null, 0, 0, 0).AddComponent<GameData>();
		// The ground is 2000 by 10 by 3000 around (0, -5, 1400), so its top is at y 0 and it runs
		// from z -100 to z 2900. The water at z 3400 lies past that end and has no collider.
		Box(Make("ground", null, 0, -5, 1400), 2000, 10, 3000, false, 0);
		Make("Water", null, 0, -20, 3400).AddComponent<Renderer>().material.color = new Color(0, 0, 1, 1);

		GameObject mission = Make("a_Mission", null, 0, 0, 0);
		MissionCtrl missionCtrl = mission.AddComponent<MissionCtrl>();
		// The rings are 30-unit cubes at z 150 and 300. The fire zone, 300 by 400 by 300 and
		// raised 150, covers y -50 to 350 and z 650 to 950.
		GameMissonTarget ring1 = Target("ring1", mission, "FlyPoint", 0, 20, 150, 30, 30, 30, 0);
		GameMissonTarget ring2 = Target("ring2", mission, "FlyPoint", 0, 20, 300, 30, 30, 30, 0);
		GameMissonTarget fire = Target("fire", mission, "fire", 0, 0, 800, 300, 400, 300, 150);
		fire.firelist = new System.Collections.Generic.List<GameObject>();
		for (int i = 0; i < 2; i++)
		{
			// The fires stand at z 780 and 820, inside the fire zone. Each solid 10 by 5 by 10 box
			// centred at y 2.5 rests on the ground's top. FireCube looks for the DealCon component
			// on them.
			GameObject f = Make("fire" + (i + 1), mission, 0, 2.5f, 780 + 40 * i);
			Box(f, 10, 5, 10, false, 0);
			DealCon deal = f.AddComponent<DealCon>();
			deal.mie = Sound(f, "mie");
			f.AddComponent<Scale>();
			fire.firelist.Add(f);
		}
		// Raised 20 with height 40, the stop zone spans y 0 to 40 and z 1200 to 1800.
		GameMissonTarget stop = Target("StopPoint", mission, "StopPoint", 0, 0, 1500, 200, 40, 600, 20);
		// MissionCtrl walks this array in order, starting from targets[0], so it must not be
		// empty. The last target being over brings up the win menu.
		missionCtrl.targets = new[] { ring1, ring2, fire, stop };

		GameObject root = Make("plane", null, 0, 2, 0);
		Rigidbody body = root.AddComponent<Rigidbody>();
		body.inertiaTensor = new Vector3(100, 100, 100);
		body.angularDrag = 2;
		plane p = root.AddComponent<plane>();
		p.state = "landing";
		p.flySpeed = 0;
		p.gftime = 3;
		p.planebody = Make("planebody", root, 0, 0, 0);
		p.body = Make("body", p.planebody, 0, 0, 0);
		p.hitBoxList = new HitDetect[2];
		for (int i = 0; i < 2; i++)
		{
			// hitFront sits 4 ahead and hitBack 4 behind, both 0.5 up, as triggers on layer 11,
			// front first in hitBoxList.
			GameObject hit = Make(i == 0 ? "hitFront" : "hitBack", p.body, 0, 0.5f, i == 0 ? 4 : -4);
			Box(hit, 3, 1, 2, true, 11);
			p.hitBoxList[i] = hit.AddComponent<HitDetect>();
		}
		Box(Make("landCube", p.body, 0, -1, 0), 3, 1, 6, true, 11);
		// Each wheel sits at local y -1 with radius 1. With the root at y 2, the centres are at y
		// 1, so the wheels' bottoms meet the ground's top at y 0.
		p.bw1 = Wheel("bw1", p.body, -1.5f, -3);
		p.bw2 = Wheel("bw2", p.body, 1.5f, -3);
		p.fw1 = Wheel("fw1", p.body, -1.5f, 3);
		p.fw2 = Wheel("fw2", p.body, 1.5f, 3);
		p.wheelList = new[] { Make("wheel1", p.body, -1.5f, -1, 0), Make("wheel2", p.body, 1.5f, -1, 0) };
		// ThirdCameraCtrl stores this spot, 8 up and 25 behind, in Awake as its chase view, and
		// switches to firstPosition for the cockpit view.
		GameObject eye = Make("ThirdCamera", root, 0, 8, -25);
		p.ThirdCamera = eye.AddComponent<Camera>();
		eye.AddComponent<ThirdCameraCtrl>().firstPosition = new Vector3(0, 1, 1);
		p.planeExpEffect = Child(root, Particles("planeExpEffect", false), 0, 0, 0);
		// gfpar is the only particle system built with collision on. It hangs 2 below the root.
		p.gfpar = Particles("gfpar", true);
		Child(root, p.gfpar, 0, -2, 0);
		p.flyEffect = Child(root, Particles("flyEffect", false), 0, 0, 2).AddComponent<FlyEffect>();
		p.joy = Make("joystick", root, 0, 0, 0).AddComponent<MPJoystick>();
		p.fallDtectCube = Make("fallDtectCube", root, 0, -3, 0).AddComponent<FallDetectCtrl>();
		// This trigger, centred 30 below and 60 ahead, covers local y -60 to 0 and z 0 to 120.
		GameObject aim = Make("FireCube", root, 0, -30, 60);
		Box(aim, 60, 60, 120, true, 11);
		p.firecube = aim.AddComponent<FireCube>();
		p.flySound = Sound(root, "fly");
		p.music = Sound(root, "music");
		p.warning = Sound(root, "warning");
		// These return the objects Register built. A path with no asset gives null.
		p.fireEffect = (GameObject)Resources.Load("Effects/fire");
		p.waterEffect = (GameObject)Resources.Load("Effects/water");
		p.dan = (GameObject)Resources.Load("GamePrafeb/dan");
	}

	/// <summary>
	/// The trigger's centre is lifted boxY, so the zone covers y + boxY ± h/2. kind becomes
	/// targetName.
	/// </summary>
	static GameMissonTarget Target(string name, GameObject parent, string kind, float x, float y, float z, float w, float h, float d, float boxY)
	{
		GameObject g = Make(name, parent, x, y, z);
		Box(g, w, h, d, true, 11).center = new Vector3(0, boxY, 0);
		g.AddComponent<Renderer>();
		GameMissonTarget target = g.AddComponent<GameMissonTarget>();
		target.targetName = kind;
		return target;
	}

	static WheelCollider Wheel(string name, GameObject parent, float x, float z)
	{
		GameObject g = Make(name, parent, x, -1, z);
		g.layer = 11;
		WheelCollider wheel = g.AddComponent<WheelCollider>();
		wheel.radius = 1;
		return wheel;
	}

	/// <summary>The flight HUD prefab, with its camera at the root and the menus wired.</summary>
	static Object FlyUICamera()
	{
		// MissionCtrl finds this root by the name a_FlyUICamera to reach FlyUICtrl and its menus.
		GameObject root = Make("a_FlyUICamera", null, 0, 0, 0);
		root.AddComponent<Camera>();
		FlyUICtrl ui = root.AddComponent<FlyUICtrl>();
		ui.menuButton = Button("menuButton", root, 350, 200);
		ui.menuButtonSprite = ui.menuButton.GetComponent<tk2dSprite>();
		// This replaces the menuButton sprite that Button set with t_stop.
		ui.menuButtonSprite.SetSprite("t_stop");
		ui.viewButton = Button("viewButton", root, 350, 120);
		ui.planeResetButton = Button("planeResetButton", root, 350, 40);
		ui.ctrlBar = Button("ctrlBar", root, 300, -140);
		ui.shotButton = Button("shotButton", root, 150, -180);
		ui.cabin1 = Sprite("cabin1", root, 0, 0, "cabin1");
		ui.cabin2 = Sprite("cabin2", root, 0, -482.3f, "cabin2");
		ui.ragder = Sprite("ragder", root, -340, 170, "radar").gameObject;
		ui.timetext = Text("timetext", root, 0, 210);
		ui.cao = Make("cao", root, -250, -210, 0).AddComponent<tk2dClippedSprite>();
		ui.heightBar = Make("heightBar", root, -418, -82, 708);
		ui.heightarrow = Make("heightarrow", ui.heightBar, 0, 0, 0).transform;
		HightGraduation height = Make("HightGraduation", root, -300, 120, 0).AddComponent<HightGraduation>();
		height.numberParent = height.gameObject;
		height.speedValueText = Text("heightText", height.gameObject, 0, 0);

		// Each menu keeps its buttons under a separate panel in menu. WinMenu.Show scales that
		// panel from 0 to 1.
		GameObject stop = Make("stopMenu", root, 0, 0, 0);
		ui.stopMenu = stop.AddComponent<GameStopMenu>();
		ui.stopMenu.menu = Make("stopPanel", stop, 0, 0, 0);
		ui.stopMenu.continueButton = Button("continueButton", ui.stopMenu.menu, 0, 90);
		ui.stopMenu.retryButton = Button("retryButton", ui.stopMenu.menu, 0, 30);
		ui.stopMenu.settingButton = Button("settingButton", ui.stopMenu.menu, 0, -30);
		ui.stopMenu.levelButton = Button("levelButton", ui.stopMenu.menu, 0, -90);

		GameObject over = Make("gameoverMenu", root, 0, 0, 0);
		ui.gameoverMenu = over.AddComponent<GameOverMenu>();
		ui.gameoverMenu.menu = Make("gameoverPanel", over, 0, 0, 0);
		ui.gameoverMenu.tip = Sprite("tip", ui.gameoverMenu.menu, 0, 60, "t_go");
		ui.gameoverMenu.reTryButton = Button("goRetryButton", ui.gameoverMenu.menu, -80, -60);
		ui.gameoverMenu.levelSelectButton = Button("goLevelButton", ui.gameoverMenu.menu, 80, -60);

		GameObject win = Make("winMenu", root, 0, 0, 0);
		ui.winMenu = win.AddComponent<WinMenu>();
		ui.winMenu.menu = Make("winPanel", win, 0, 0, 0);
		Sprite("winTip", ui.winMenu.menu, 0, 60, "t_win");
		ui.winMenu.reTryButton = Button("winRetryButton", ui.winMenu.menu, -80, -60);
		ui.winMenu.levelSelectButton = Button("winLevelButton", ui.winMenu.menu, 80, -60);
		return root;
	}

	/// <summary>The house ad prefab: the banner four levels below its top, under its camera.</summary>
	static Object HouseAd()
	{
		// The root sits 3000 above the origin. The banner's UITexture size is what Player's show
		// command prints.
		GameObject root = Make("houseadPrefab", null, 0, 3000, 0);
		GameObject view = Make("Camera", root, 0, 0, 0);
		view.AddComponent<Camera>();
		GameObject banner = Make("banner", Make("Panel", Make("Anchor", view, 0, 0, 0), 0, 0, 0), 200, 0, 0);
		Box(banner, 200, 166, 1, false, 0);
		banner.AddComponent<UITexture>();
		banner.AddComponent<houseadnew>();
		return root;
	}
}
