// The start's scenes: what the engine's scene files would hold for level 0 (logo), 1 (the game) and
// 2 (test scene), built in code with blank placeholder art.
using UnityEngine;
using UnityEngine.UI;
using cn.bmob.api;
using Com.Sollaza001.Pool.U3D;

/// <summary>
/// Each level is built here in code rather than loaded from a scene file. Load registers the
/// builders and runs one. Game puts its templates (players, road segments, break effects) under an
/// inactive Prefabs object, hands them to pools and to GameState, and wires the interface objects
/// into the fields of one UIEvent. Logo and TestScene are smaller scenes built the same way.
/// </summary>
public static class Scenes {
	/// <summary>The cloud table stand-in refuses requests without an application id.</summary>
	public const string ApplicationId = "local-table";

	/// <summary>
	/// Load calls this every time, so it overwrites the same three entries of EngineHost.levels
	/// with the same builder methods.
	/// </summary>
	public static void Register() {
		EngineHost.levels[0] = Logo;
		EngineHost.levels[1] = Game;
		EngineHost.levels[2] = TestScene;
	}

	/// <summary>
	/// Loads a level and runs its first frame, so every Start has run. Random is seeded the same way
	/// each time, so a run of commands gives the same road again.
	/// </summary>
	public static void Load(int level) {
		Register();
		// Keys and touches still held from an earlier level are dropped; otherwise the next wait
		// would keep pressing them in the new level.
		Commands.holds.Clear();
		// Seeding comes before LoadLevel so that any Random draw made while the level is built or
		// in its first frame uses the fixed sequence.
		UnityEngine.Random.InitState(1);
		EngineHost.LoadLevel(level);
		EngineHost.Frame();
	}

	/// <summary>
	/// The parent is set before SetActive. An object made with active true under an inactive parent
	/// is still inactive in the hierarchy, so Commands.Show skips it and its scripts don't run
	/// until the parent is enabled.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true) {
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// With active false, the label stays hidden until game code enables it.
	/// </summary>
	static Text Label(string name, GameObject parent, string text, bool active = true) {
		Text t = Obj(name, parent, active).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// Text, Image and Button sit on one object, so Show prints the label text and the [button]
	/// mark on the same line, and a click command can find it by this name.
	/// </summary>
	static GameObject ButtonObj(string name, GameObject parent, string text, bool active = true) {
		GameObject g = Label(name, parent, text, active).gameObject;
		g.AddComponent<Image>();
		g.AddComponent<Button>();
		return g;
	}

	/// <summary>
	/// The center is an offset from the object. For example, Segment's center (0, -0.5, 0) with
	/// size (6, 1, 20) puts the box's top at local y 0 and spans local z -10 to 10; Commands.Ahead
	/// relies on that half length of 10.
	/// </summary>
	static GameObject Box(string name, GameObject parent, string tag, Vector3 center, Vector3 size) {
		GameObject g = Obj(name, parent);
		g.tag = tag;
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		return g;
	}

	static MeshRenderer Mesh(string name, GameObject parent, Color color, bool active = true) {
		MeshRenderer m = Obj(name, parent, active).AddComponent<MeshRenderer>();
		m.material.color = color;
		return m;
	}

	/// <summary>
	/// The three arrays are parallel. A null target makes ClipPlayer use g itself, and a null
	/// method makes it activate the target. Times must rise, because ClipPlayer waits times[i]
	/// minus the previous time. The events replay each time g is enabled.
	/// </summary>
	static void Events(GameObject g, float[] times, string[] methods, GameObject[] targets) {
		ClipPlayer clip = g.AddComponent<ClipPlayer>();
		clip.times = times;
		clip.methods = methods;
		clip.targets = targets;
	}

	/// <summary>
	/// The art is blank; only its name matters, because Show prints sprite, texture and clip names.
	/// </summary>
	static T Art<T>(string name) where T : Object, new() {
		T art = new T();
		art.name = name;
		return art;
	}

	/// <summary>
	/// TapToStart starts hidden and sits in FinishLogo's list. The clip event two seconds after
	/// Logo is enabled calls ActiveObject on Logo's scripts.
	/// </summary>
	static void Logo() {
		GameObject start = ButtonObj("TapToStart", null, "Touch to start", false);
		GameObject logo = Obj("Logo");
		logo.AddComponent<Text>().text = "LOGO";
		logo.AddComponent<FinishLogo>().ActiveObjectList = new[] { start };
		// One null target, so the event goes to the logo object itself.
		Events(logo, new[] { 2f }, new[] { "ActiveObject" }, new GameObject[1]);
		Obj("Loader").AddComponent<LoadScene>().level = 1;
		// Connecting builds its label inactive, so it is switched on here to show at once.
		Connecting("Loading", null).SetActive(true);
	}

	static void Game() {
		GameObject gameEvent = Obj("GameEvent");
		gameEvent.AddComponent<GameEvent>();
		gameEvent.AddComponent<GameInput>();

		// Everything under this inactive object is inactive in the hierarchy: templates are
		// neither updated nor listed by Show.
		GameObject prefabs = Obj("Prefabs", null, false);
		GameState state = Obj("GameState").AddComponent<GameState>();
		// GameState's two player lists are filled through out parameters.
		Players(prefabs, out state.JumperPlayerList, out state.SliderPlayerList);
		JumperRoad(prefabs);
		SliderRoad(prefabs);
		Obj("PlayerDate").AddComponent<PlayerDateCtrl>();
		Background();

		GameObject ui = Obj("UI");
		UIEvent e = ui.AddComponent<UIEvent>();
		ui.AddComponent<WriteIn>();
		ui.AddComponent<BmobUnity>().ApplicationId = ApplicationId;
		ui.AddComponent<UnlockPlayer>();
		e.googleAnalytics = Obj("GoogleAnalytics").AddComponent<GoogleAnalyticsV4>();
		Obj("Ads").AddComponent<AdShow>();
		Sounds();
		Interface(e);
	}

	/// <summary>
	/// Seven of each, which matches the seven icons made in Interface. All jumpers share one break
	/// object, and all sliders share the other.
	/// </summary>
	static void Players(GameObject prefabs, out GameObject[] jumpers, out GameObject[] sliders) {
		GameObject jumperBreak = Mesh("JumperBreak", prefabs, Color.red, false).gameObject;
		jumperBreak.AddComponent<TimeToDelete>().deadTime = 1f;
		GameObject sliderBreak = Mesh("SliderBreak", prefabs, Color.red, false).gameObject;
		sliderBreak.AddComponent<TimeToDelete>().deadTime = 1f;
		jumpers = new GameObject[7];
		sliders = new GameObject[7];
		for (int i = 0; i < 7; i++) {
			jumpers[i] = Jumper("Jumper" + i, prefabs, jumperBreak);
			sliders[i] = Slider("Slider" + i, prefabs, sliderBreak);
		}
	}

	/// <summary>
	/// Only the jumper gets a Rigidbody; the slider has none.
	/// </summary>
	static GameObject Jumper(string name, GameObject parent, GameObject playerBreak) {
		GameObject j = Obj(name, parent);
		j.AddComponent<Rigidbody>();
		j.AddComponent<Animator>();
		j.AddComponent<JumperCtrler>().playerBreak = playerBreak;
		return j;
	}

	static GameObject Slider(string name, GameObject parent, GameObject playerBreak) {
		GameObject s = Obj(name, parent);
		s.AddComponent<Animator>();
		s.AddComponent<SliderCtrler>().playerBreak = playerBreak;
		return s;
	}

	/// <summary>
	/// A segment 20 long with its top at the segment's y; child 0 holds props, whose children 1 and
	/// 2 are animated.
	/// </summary>
	static GameObject Segment(string name, GameObject parent, float direction) {
		GameObject g = Box(name, parent, "Untagged", new Vector3(0f, -0.5f, 0f), new Vector3(6f, 1f, 20f));
		g.AddComponent<RoadMove>().direction = direction;
		GameObject props = Obj("Props", g);
		Obj("Ground", props);
		Obj("Bird1", props).AddComponent<Animator>();
		Obj("Bird2", props).AddComponent<Animator>();
		return g;
	}

	/// <summary>
	/// The prefab must be set before the first Take, because the pool builds its factory from it on
	/// that call.
	/// </summary>
	static U3DAutoRestoreObjectPool Pool(string name, GameObject prefab) {
		U3DAutoRestoreObjectPool pool = Obj(name).AddComponent<U3DAutoRestoreObjectPool>();
		pool.prefab = prefab;
		return pool;
	}

	/// <summary>Island road with a random style of props; the sea below a gap is an Enemy.</summary>
	static void JumperRoad(GameObject prefabs) {
		GameObject road = Segment("Road", prefabs, 1f);
		road.AddComponent<PositionChecker>();
		// Style goes under Props after Ground, Bird1 and Bird2, so it becomes child 3 and the
		// animated children keep indices 1 and 2.
		GameObject style = Obj("Style", road.transform.GetChild(0).gameObject);
		style.AddComponent<RandomStyle>();
		Mesh("Palms", style, Color.white, false);
		Mesh("Huts", style, Color.white, false);
		Mesh("Rocks", style, Color.white, false);

		// With center (0, -5, -25) and size (20, 2, 60), the sea box spans local z -55 to 5 and y
		// -6 to -4, below the road's top at 0.
		GameObject sea = Box("Sea", prefabs, "Enemy", new Vector3(0f, -5f, -25f), new Vector3(20f, 2f, 60f));
		sea.AddComponent<RoadMove>();
		sea.AddComponent<PositionChecker>();

		JumperRoadMange roads = Obj("JumperRoad").AddComponent<JumperRoadMange>();
		// Commands.Ahead finds this pool by the name JumperRoadPool and reads gaps from its active
		// children.
		roads.road = Pool("JumperRoadPool", road);
		roads.seaLine = Pool("SeaPool", sea);
	}

	/// <summary>
	/// Cave route at y -155: cave ceilings are Enemies above a sliding character's reach, the cave's
	/// end has a Floor, the road after it a StandUp box.
	/// </summary>
	static void SliderRoad(GameObject prefabs) {
		// Pieces 0 to 2 are plain road. Pieces 3 to 5 are cave pieces and get a Ceiling box from y
		// 13 to 17 over their full length. Ahead finds these by name and tag to report caves.
		GameObject[] pieces = new GameObject[6];
		string[] names = { "CaveRoad", "CaveHeadRoad", "CaveLastRoad", "CaveHead", "CaveIn", "CaveLast" };
		for (int i = 0; i < 6; i++) {
			pieces[i] = Segment(names[i], prefabs, -1f);
			pieces[i].AddComponent<PositionCheckerSlider>();
			if (i >= 3) Box("Ceiling", pieces[i], "Enemy", new Vector3(0f, 15f, 0f), new Vector3(6f, 4f, 20f));
		}
		// The Floor is on CaveLast. The StandUp box on CaveLastRoad, centred at z 5 with length
		// 10, covers only local z 0 to 10 of that segment.
		Box("Floor", pieces[5], "Floor", new Vector3(0f, 10f, 0f), new Vector3(6f, 2f, 20f));
		Box("StandUp", pieces[2], "StandUp", new Vector3(0f, 10f, 5f), new Vector3(6f, 2f, 10f));

		SliderRoadMange roads = Obj("SliderRoad").AddComponent<SliderRoadMange>();
		roads.roadNormal = Pool("CaveRoadPool", pieces[0]);
		roads.roadCaveHead = Pool("CaveHeadRoadPool", pieces[1]);
		roads.roadCaveLast = Pool("CaveLastRoadPool", pieces[2]);
		roads.caveHead = Pool("CaveHeadPool", pieces[3]);
		roads.caveIn = Pool("CaveInPool", pieces[4]);
		roads.caveLast = Pool("CaveLastPool", pieces[5]);
	}

	/// <summary>
	/// Sky and sea colours per scene number, the three scene objects, and the change colliders whose
	/// sweep shows the FX that swaps the scene objects.
	/// </summary>
	static void Background() {
		// Each colour array holds one entry per scene number, 0 to 2.
		BackGrundChange bg = Obj("Background").AddComponent<BackGrundChange>();
		bg.skyColor001 = new[] { new Color(0.5f, 0.8f, 1f), new Color(1f, 0.6f, 0.3f), new Color(0.1f, 0.1f, 0.3f) };
		bg.skyColor002 = new[] { new Color(0.6f, 0.9f, 1f), new Color(1f, 0.7f, 0.4f), new Color(0.2f, 0.2f, 0.4f) };
		bg.skyColor003 = new[] { new Color(0.8f, 0.9f, 1f), new Color(1f, 0.8f, 0.6f), new Color(0.3f, 0.3f, 0.5f) };
		bg.seaColor = new[] { new Color(0f, 0.5f, 0.8f), new Color(0.4f, 0.3f, 0.5f), new Color(0f, 0.1f, 0.2f) };
		GameObject sky = Obj("Sky");
		// Every sky and sea mesh starts with the colour for scene 0.
		bg.skyUp001 = Mesh("SkyUp1", sky, bg.skyColor001[0]);
		bg.skyUp002 = Mesh("SkyUp2", sky, bg.skyColor002[0]);
		bg.skyUp003 = Mesh("SkyUp3", sky, bg.skyColor003[0]);
		bg.skyDown001 = Mesh("SkyDown1", sky, bg.skyColor001[0]);
		bg.skyDown002 = Mesh("SkyDown2", sky, bg.skyColor002[0]);
		bg.skyDown003 = Mesh("SkyDown3", sky, bg.skyColor003[0]);
		bg.SeaUp = Mesh("SeaUp", sky, bg.seaColor[0]);
		bg.SeaDown = Mesh("SeaDown", sky, bg.seaColor[0]);

		GameObject scenery = Obj("Scenery");
		// Only Scene0 is visible at start.
		Mesh("Scene0", scenery, Color.white);
		Mesh("Scene1", scenery, Color.white, false);
		Mesh("Scene2", scenery, Color.white, false);
		// Both objects start inactive. When cubeUp is enabled, its 0-second event (null method)
		// activates fx. fx's own clip then calls changeScene 0.1 seconds later. For example, if
		// cubeUp is enabled at 5.0 s, the scene swap is called at 5.1 s.
		GameObject cubeUp = Obj("ChangeCubeUp", scenery, false);
		GameObject fx = Obj("ChangeFX", cubeUp, false);
		fx.AddComponent<ChangeSceneFXEvent>();
		Events(fx, new[] { 0.1f }, new[] { "changeScene" }, new GameObject[1]);
		Events(cubeUp, new[] { 0f }, new string[1], new[] { fx });
		bg.changeCube_Up = cubeUp.transform;
		// The up cube moves from z -100 to 100 at y 20. The down cube moves the other way at y
		// -135.
		bg.CCUpStartPos = new Vector3(0f, 20f, -100f);
		bg.CCUpTagPos = new Vector3(0f, 20f, 100f);
		bg.changeCube_Down = Obj("ChangeCubeDown", scenery, false).transform;
		bg.CCDownStartPos = new Vector3(0f, -135f, 100f);
		bg.CCDownTagPos = new Vector3(0f, -135f, -100f);
	}

	static void Sounds() {
		GameObject g = Obj("BGM");
		BGMPlay bgm = g.AddComponent<BGMPlay>();
		bgm.titleClip = Art<AudioClip>("TitleMusic");
		bgm.bgmClip = Art<AudioClip>("GameMusic");
		// The music source starts with the title clip.
		bgm.bgm = Source("Music", g, bgm.titleClip);
		bgm.jumperSound = Source("JumpSound", g, Art<AudioClip>("Jump"));
		bgm.sliderSound = Source("SlideSound", g, Art<AudioClip>("Slide"));
		bgm.hurtSound = Source("HurtSound", g, Art<AudioClip>("Hurt"));
		bgm.pressStartSound = Source("PressSound", g, Art<AudioClip>("Press"));
		bgm.countDownNormal = Source("CountDownSound", g, Art<AudioClip>("Count"));
		bgm.countDownLast = Source("CountDownLastSound", g, Art<AudioClip>("CountLast"));
		// The title music plays on awake.
		bgm.bgm.Play();
	}

	static AudioSource Source(string name, GameObject parent, AudioClip clip) {
		AudioSource a = Obj(name, parent).AddComponent<AudioSource>();
		a.clip = clip;
		return a;
	}

	/// <summary>A board: child 0 is the header, each row holds a name cell and a score cell with a Text each.</summary>
	static GameObject Board(string name, GameObject parent, int rows) {
		GameObject board = Obj(name, parent);
		Label("Header", board, "Name / Time");
		for (int i = 1; i <= rows; i++) {
			GameObject row = Obj("Row" + i, board);
			Label("Name", Obj("NameCell", row), "------");
			Label("Score", Obj("ScoreCell", row), "------");
		}
		return board;
	}

	static GameObject Connecting(string name, GameObject parent) {
		Text t = Label(name, parent, "", false);
		// The animation is handed the label's Text to drive.
		t.gameObject.AddComponent<ConnecttingAnimation>().text = t;
		return t.gameObject;
	}

	/// <summary>Seven characters, each with child 0 its selection mark and child 2 its lock; the last child is no character.</summary>
	static Image CharacterPool(string name, GameObject parent, Sprite[] icons) {
		// Selected, Icon and Lock are added in that order, so Lock is child 2. ComingSoon is added
		// after the loop, so it is always the last child. Both pools are built from the same icons
		// array.
		Image pool = Obj(name, parent).AddComponent<Image>();
		for (int i = 0; i < icons.Length; i++) {
			GameObject c = Obj("Character" + i, pool.gameObject);
			c.AddComponent<Image>().sprite = icons[i];
			c.AddComponent<Button>();
			Label("Selected", c, "*", false);
			Obj("Icon", c).AddComponent<Image>().sprite = icons[i];
			Label("Lock", c, "locked", false);
		}
		Label("ComingSoon", pool.gameObject, "more soon");
		return pool;
	}

	static void Interface(UIEvent e) {
		GameObject canvas = Obj("Canvas");
		Sprite[] icons = new Sprite[7];
		for (int i = 0; i < 7; i++) icons[i] = Art<Sprite>("Character" + i);
		e.playerIconList = icons;
		e.whatIsItCha = Art<Sprite>("Unknown");
		e.soundOpen = Art<Sprite>("SoundOn");
		e.soundClose = Art<Sprite>("SoundOff");
		e.audioListener = Obj("MainCamera").AddComponent<AudioListener>();
		e.deadCamera = Obj("DeadCamera", null, false);
		// The death picture target is 512 by 256. Show reports a RawImage's texture size as a
		// picture.
		e.deadImageCam = new RenderTexture(512, 256);

		e.titleButton = ButtonObj("TitleButton", canvas, "Start", false);
		e.PlayerSelectionButton = ButtonObj("PlayerSelection", canvas, "Characters").GetComponent<Button>();
		e.SettingButton = ButtonObj("SettingButton", canvas, "Settings");
		GameObject sound = ButtonObj("SoundButton", canvas, "Sound");
		sound.GetComponent<Image>().sprite = e.soundOpen;
		e.closeSoundButtom = sound.GetComponent<Button>();
		e.unlockTips = Label("UnlockTips", canvas, "A new character can be drawn!", false).gameObject;
		e.gameTeach = Obj("Tutorial", canvas, false).AddComponent<Image>();
		Label("TutorialText", e.gameTeach.gameObject, "Right half or S: jump. Hold left half or J: slide.");

		GameObject number = Obj("StartNumber", canvas, false);
		number.AddComponent<Text>().text = "3 2 1";
		e.startNumber = number.AddComponent<Animator>();
		number.AddComponent<GameStart>();
		// At 0, 1 and 2 seconds after the number is enabled, CountDownNormal is called, and
		// SetGameStart is called at 3. The four null targets send every call to the number
		// object's own scripts.
		Events(number, new[] { 0f, 1f, 2f, 3f }, new[] { "CountDownNormal", "CountDownNormal", "CountDownNormal", "SetGameStart" }, new GameObject[4]);

		e.liveTimePad = Obj("LiveTimePad", canvas, false).AddComponent<Image>();
		e.liveTimeText = Label("LiveTime", e.liveTimePad.gameObject, "");
		e.setNameUI = Obj("SetNameUI", canvas, false);
		Label("SetNameTitle", e.setNameUI, "Your name:");
		e.userName = Obj("UserName", e.setNameUI).AddComponent<InputField>();

		GameObject over = e.GameOverUI = Obj("GameOverUI", canvas, false);
		e.gameOverTitle = Label("GameOverTitle", over, "");
		e.sorceUI = Board("ScoreBoard", over, 6);
		e.deathImage = Obj("DeathImage", over).AddComponent<RawImage>();
		e.ConnectingUI = Connecting("Connecting", over);
		e.resetButton = ButtonObj("ResetButton", over, "Retry", false);
		e.ToTitleButton = ButtonObj("ToTitleButton", over, "Title", false);
		e.unlockTipsGameOverUI = Label("UnlockTipsGameOver", over, "A new character can be drawn!", false).gameObject;

		GameObject setting = e.SettingUI = Obj("SettingUI", canvas, false);
		e.inputField = Obj("NameField", setting).AddComponent<InputField>();
		e.settingSorceUI = Board("SettingBoard", setting, 5);
		// These buttons are not stored on UIEvent; the click command still reaches them by name.
		ButtonObj("UploadButton", setting, "Upload best");
		ButtonObj("CloseSetting", setting, "Close");
		GameObject upload = e.uploadMessageUI = Obj("UploadMessage", canvas, false);
		e.uploadMessageDate = Label("UploadDate", upload, "");
		e.uploadMessageRank = Label("UploadRank", upload, "");
		e.dateExistsUI = Label("DateExists", upload, "This score is already on the world board.", false).gameObject;
		e.connectingUI = Connecting("UploadConnecting", upload);
		e.uploadMessageCloseButton = ButtonObj("UploadClose", upload, "Close");

		GameObject set = e.playerSetUI = Obj("PlayerSetUI", canvas, false);
		e.playerPool001 = CharacterPool("JumperPool", set, icons);
		e.playerPool002 = CharacterPool("SliderPool", set, icons);
		e.player001Icon = Obj("Player001Icon", set).AddComponent<Image>();
		e.player002Icon = Obj("Player002Icon", set).AddComponent<Image>();
		e.drawButton = ButtonObj("DrawButton", set, "Draw", false);
		ButtonObj("ClosePlayerSet", set, "Close");

		GameObject lottery = e.lotteryDrawUI = Obj("LotteryUI", canvas, false);
		// The four arrays are parallel: index i belongs to the button named Lottery i.
		e.lotteryDrawButtumImage = new Image[3];
		e.lotteryDrawButtumEffect = new GameObject[3];
		e.lotteryDrawButtum = new Button[3];
		e.lotterNewIntro = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			GameObject b = ButtonObj("Lottery" + i, lottery, "?");
			e.lotteryDrawButtum[i] = b.GetComponent<Button>();
			e.lotteryDrawButtumImage[i] = b.GetComponent<Image>();
			e.lotteryDrawButtumEffect[i] = Obj("Effect", b, false);
			e.lotterNewIntro[i] = Label("New", b, "NEW", false).gameObject;
		}
		e.applyButton = ButtonObj("ApplyButton", lottery, "OK");
	}

	/// <summary>
	/// Level 2 holds one jumper and one slider given to SetPlayerStart, plus separate objects each
	/// carrying a test script.
	/// </summary>
	static void TestScene() {
		Obj("GameEvent").AddComponent<GameEvent>();
		GameObject prefabs = Obj("Prefabs", null, false);
		GameObject jumperBreak = Obj("JumperBreak", prefabs, false);
		GameObject sliderBreak = Obj("SliderBreak", prefabs, false);
		SetPlayerStart start = Obj("PlayerStart").AddComponent<SetPlayerStart>();
		start.Player001 = Jumper("Jumper", prefabs, jumperBreak);
		start.Player002 = Slider("Slider", prefabs, sliderBreak);

		TestChange change = Obj("Camera").AddComponent<TestChange>();
		change.t = Obj("Hitter").transform;
		change.camereTag = new Vector3(0f, 10f, -20f);
		change.tag = new Vector3(0f, 0f, 50f);
		change.ac = new AnimationCurve();

		GameObject check = Obj("Check");
		check.AddComponent<WriteIn>();
		check.AddComponent<BmobUnity>().ApplicationId = ApplicationId;
		check.AddComponent<Check>();
		Obj("ThreadTest").AddComponent<ThreadTest>();

		// Both scripts share the two named textures. Show prints the projector's texture name as
		// its shadow once its material has a main texture.
		Texture2D[] shadows = { new Texture2D(64, 64), new Texture2D(64, 64) };
		shadows[0].name = "ShadowRound";
		shadows[1].name = "ShadowSquare";
		GameObject projector = Obj("ShadowProjector");
		projector.AddComponent<Projector>();
		SetShadow shadow = Obj("SetShadow").AddComponent<SetShadow>();
		shadow.shadowTexture = shadows;
		shadow.targetShadow = projector;
		SetTesturePlane plane = Obj("SetTesturePlane").AddComponent<SetTesturePlane>();
		plane.shadowTexture = shadows;
		plane.shadowPlane = Mesh("ShadowPlane", null, Color.white).gameObject;
	}
}
