/*
 * Builds the game's objects in code, wiring each manager's public fields to placeholder labels,
 * renderers, textures, clips, one coin prefab per CoinType, a touch box and a spin wheel with one
 * collider per coin value. Start loads them through Host and plays the first frame. Command turns
 * a typed line into a tap, a run of frames or a wheel action, and answers with Status, which is
 * read from the managers. Step plays a frame and stands in for the pin's trigger, using segments
 * and pinShown.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The scene that Unity would load, wired as the editor would, and the commands that play it.
/// Art and sounds are blank placeholders.
/// </summary>
public static class Scene {

	/// <summary>
	/// One per entry of spin.coinsCount, in the same order, so an index chosen from the wheel's
	/// angle also names the coin value.
	/// </summary>
	static GameObject[] segments;
	/// <summary>
	/// The pin's active state after the last frame that Step saw; the trigger fires only on a
	/// change from hidden to shown.
	/// </summary>
	static bool pinShown;

	public const string Commands = "commands: tap X Y | wait S | wheel | start | stop | quit";

	public static void Build(){
		// Made first so that Camera.main, which returns the first Camera found, is this one rather
		// than the GUI camera added later.
		new GameObject("Main Camera").AddComponent<Camera>();

		GameManager gameManager = Add<GameManager>("GameManager");
		Add<ReadWriteDataManager>("ReadWriteDataManager");
		Add<PrizeManager>("PrizeManager");

		InfoViewManager infoView = Add<InfoViewManager>("InfoViewManager");
		infoView.LevelUpView = Hidden("LevelUpView");

		ScoreManager score = Add<ScoreManager>("ScoreManager");
		score.Level = Add<UILabel>("Level");
		score.CoinsCount = Add<UILabel>("CoinsCount");
		score.Score = Add<UILabel>("Score");
		score.LevelSlider = Add<UISlider>("LevelSlider");
		score.BackGraoundPlaneMesh = Add<MeshRenderer>("Background");
		score.SideBoardmesh = new MeshRenderer[] { Add<MeshRenderer>("SideBoardLeft"), Add<MeshRenderer>("SideBoardRight") };
		score.baseMesh = new MeshRenderer[] { Add<MeshRenderer>("Base") };
		score.MovingPlatemesh = new MeshRenderer[] { Add<MeshRenderer>("MovingPlate") };
		score.BackgroundTextures = Textures("Background");
		score.SideBoardTextures = Textures("SideBoard");
		score.BaseTextures = Textures("Base");
		score.MovingPlatesTextures = Textures("MovingPlate");

		// The moving plate's object is the pusher: GameManager records z 100 in Start and swings
		// it between 100 and 200, one unit a frame at 50 per second and 0.02 s frames.
		gameManager.Plate = score.MovingPlatemesh[0].transform;
		gameManager.Plate.position = new Vector3(0, -200, 100);

		SoundManager sound = Add<SoundManager>("SoundManager");
		sound.BonusCollected = new AudioClip("BonusCollected", 1f);
		sound.CoinTable = new AudioClip("CoinTable", 0.5f);
		sound.CoinCollected = new AudioClip("CoinCollected", 0.5f);
		sound.GiantActivated = new AudioClip("GiantActivated", 1f);
		sound.LevelUp = new AudioClip("LevelUp", 2f);
		sound.PrizeGenerated = new AudioClip("PrizeGenerated", 1f);
		sound.Regeneration = new AudioClip("Regeneration", 1f);
		sound.PrizeCollected = new AudioClip("PrizeCollected", 1.5f);
		sound.Shake = new AudioClip("Shake", 1f);
		sound.OpenWall = new AudioClip("OpenWall", 1f);
		sound.CloseWall = new AudioClip("CloseWall", 1f);

		CoinManager coinManager = Add<CoinManager>("CoinManager");
		// One prefab per CoinType name in enum order, so the index CoinManager.CreateCoin takes
		// into CoinPrefabs matches its cast to CoinType.
		string[] coinTypes = Enum.GetNames(typeof(CoinBase.CoinType));
		coinManager.CoinPrefabs = new GameObject[coinTypes.Length];
		for(int i = 0; i < coinTypes.Length; i++)
			coinManager.CoinPrefabs[i] = Add<CoinBase>(coinTypes[i]).gameObject;

		// The touch box covers x 112 to 912 and y 184 to 584 of a 1024x768 screen.
		BoxCollider touchBox = Add<BoxCollider>("TouchBox");
		// With the main camera at the origin, screen x is world x plus 512 and screen y is world y
		// plus 384 on 1024x768, so half-sizes of 400 and 200 give the range above; other sizes
		// passed to Program move it.
		touchBox.transform.position = new Vector3(0, 0, 50);
		touchBox.size = new Vector3(800, 400, 10);

		TapManager tap = Add<TapManager>("TapManager");
		tap.TouchObjectTransform = touchBox.transform;
		tap.TargetFirstScreenTransform = new GameObject("CoinTarget").transform;
		tap.TargetFirstScreenTransform.position = new Vector3(0, 150, 40);
		tap.EnableBarImage = "bar_on";
		tap.DisableBarImage = "bar_off";
		for(int i = 0; i < 10; i++){
			UISprite sprite = Add<UISprite>("Bar" + i);
			sprite.spriteName = tap.EnableBarImage;
			tap.TapCoinsBar.Add(sprite);
		}

		gameManager.TapZone = Add<TapZoneViewer>("TapHint");
		// Status reads this renderer's enabled flag as the hint; without it GetComponent gives
		// null and Status throws.
		gameManager.TapZone.gameObject.AddComponent<MeshRenderer>();
		gameManager.ShopAlert = Hidden("ShopAlert");

		TransformFormat format = Add<TransformFormat>("TransformFormat");
		format.PrizePanel = Add<UIPanel>("PrizePanel");
		format.PrizeHelpWindow = new GameObject("PrizeHelpWindow").transform;

		guiCam gui = Add<guiCam>("GuiCam");
		gui.guiCamera = Add<Camera>("GuiCamera");

		Add<ShowFreeCoin>("FreeCoin");

		BuildWheel();
	}

	static void BuildWheel(){
		SpinWeelManager spin = Add<SpinWeelManager>("SpinWeelManager");
		spin.SpeenWeel = Hidden("SpinWheel");
		spin.SpeenWeel.AddComponent<MovePlate>();
		spin.ClosePanel = new GameObject[] { new GameObject("TopPanel"), new GameObject("BottomPanel") };
		spin.StartButton = Button("StartButton", WeelButton.Init.StartButton);
		spin.StopButton = Button("StopButton", WeelButton.Init.StopButton);
		spin.StopButton.gameObject.SetActive(false);
		// The wheel lies above the touch box, so a tap's ray meets none of its segments.
		spin.texture_wheel = new GameObject("Wheel").transform;
		spin.texture_wheel.position = new Vector3(0, 300, 10);
		spin.texture_wheel_bg = new GameObject("WheelBackground");
		spin.texture_pin = Add<TriggerEnter>("Pin").gameObject;
		spin.ViewerText = Add<UILabel>("ViewerText");
		spin.ViewerText.gameObject.SetActive(false);

		// The wheel's segments, named by their coin values.
		spin.coinsCount = new int[] { 5, 10, 15, 20, 25, 30, 40, 50 };
		segments = new GameObject[spin.coinsCount.Length];
		for(int i = 0; i < segments.Length; i++){
			segments[i] = Add<BoxCollider>(spin.coinsCount[i].ToString()).gameObject;
			// Every segment sits on the wheel's centre and the boxes here don't turn, so Step
			// picks one by angle rather than by ray.
			segments[i].transform.position = spin.texture_wheel.position;
		}
	}

	static T Add<T>(string name) where T : Component, new(){
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>
	/// Deactivated before Host.Load, so Load skips its components; a later SetActive(true) gives
	/// them Awake and OnEnable.
	/// </summary>
	static GameObject Hidden(string name){
		GameObject obj = new GameObject(name);
		obj.SetActive(false);
		return obj;
	}

	static UIButton Button(string name, WeelButton.Init init){
		UIButton button = Add<UIButton>(name);
		button.gameObject.AddComponent<WeelButton>().init = init;
		return button;
	}

	static Texture2D[] Textures(string name){
		Texture2D[] textures = new Texture2D[10];
		for(int i = 0; i < textures.Length; i++){
			textures[i] = new Texture2D(256, 256);
			textures[i].name = name + i;
		}
		return textures;
	}

	/// <summary>
	/// Builds and loads the scene and plays its first frame, where every Start runs and the game
	/// is restored.
	/// </summary>
	public static void Start(){
		Build();
		Host.Load();
		pinShown = SpinWeelManager.instance.texture_pin.activeSelf;
		Step();
	}

	static void Step(){
		Host.Step();
		// The physics' part: the pin, shown again once the wheel rests, touches the segment under it.
		bool shown = SpinWeelManager.instance.texture_pin.activeSelf;
		if(shown && !pinShown){
			Quaternion q = SpinWeelManager.instance.texture_wheel.rotation;
			// The turn about z in degrees: for a pure z turn by θ, z is sin(θ/2) and w is
			// cos(θ/2), so 2·atan2(z, w) gives θ, for example 90.
			double turn = 2 * Math.Atan2(q.z, q.w) * 180 / Math.PI;
			// C#'s % keeps the sign, so adding 360 and taking % again maps into 0 to 360: a turn
			// of 90 gives -90, then 270.
			double underPin = ((-turn % 360) + 360) % 360;
			// Each of the eight segments spans 45 degrees: 270 / 45 gives index 6, the segment
			// named 40; the last % keeps the index below 8.
			int index = (int)(underPin / (360.0 / segments.Length)) % segments.Length;
			SpinWeelManager.instance.texture_pin.SendMessage("OnTriggerEnter", segments[index].GetComponent<Collider>());
		}
		pinShown = shown;
	}

	public static void Wait(float seconds){
		// The frame count is the seconds over 0.02, rounded half to even: wait 1 runs 50 frames,
		// wait 0.01 rounds 0.5 to 0 and runs none, and a negative wait runs none.
		for(int frames = (int)Math.Round(seconds / Time.deltaTime); frames > 0; frames--)
			Step();
	}

	/// <summary>
	/// Runs one typed command and returns the status line, or the list of commands.
	/// </summary>
	public static string Command(string line){
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		float a = 0, b = 0;
		SpinWeelManager spin = SpinWeelManager.instance;
		switch(words.Length == 0 ? "" : words[0]){
		case "tap":
			if(words.Length != 3 || !Number(words[1], out a) || !Number(words[2], out b))
				return Commands;
			// Plays its frame through Host.Step, not through this file's Step, so a pin change
			// during the press is noticed on the next Step.
			Host.Press(a, b);
			break;
		case "wait":
			if(words.Length != 2 || !Number(words[1], out a))
				return Commands;
			Wait(a);
			break;
		case "wheel":
			// What the wheel's open button does in Unity's scene.
			spin.SpeenWeel.SetActive(true);
			spin.InitWeelMode();
			break;
		case "start":
			Click(spin.StartButton);
			break;
		case "stop":
			Click(spin.StopButton);
			break;
		case "quit":
			Host.Quit();
			break;
		default:
			return Commands;
		}
		return Status();
	}

	static bool Number(string word, out float value){
		// Invariant culture, so 0.5 parses the same in any locale; NumberStyles.Float accepts a
		// sign, a point and an exponent but no thousands separator.
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	static void Click(UIButton button){
		// A click counts only while the wheel panel and that button are both active; a frame is
		// played either way.
		if(SpinWeelManager.instance.SpeenWeel.activeSelf && button.gameObject.activeSelf)
			button.gameObject.SendMessage("OnClick");
		Step();
	}

	public static string Status(){
		ScoreManager score = ScoreManager.instance;
		GameManager game = GameManager.instance;
		TapManager tap = UnityEngine.Object.FindObjectOfType(typeof(TapManager)) as TapManager;
		UILabel result = SpinWeelManager.instance.ViewerText;
		return string.Format(CultureInfo.InvariantCulture,
			"level {0} | coins {1} | score {2} | slider {3:0.00} | table {4} | bar {5}/{6} | hint {7} | shop {8} | {9} | plate z {10:0.0}{11}",
			score.Level.text, score.CoinsCount.text, score.Score.text, score.LevelSlider.value, game.CoinsList.Count,
			tap.TapCount, tap.TapCoinsBar.Count, game.TapZone.GetComponent<MeshRenderer>().enabled ? "on" : "off",
			game.ShopAlert.activeSelf ? "on" : "off", game.gameMode, game.Plate.position.z,
			result.gameObject.activeSelf ? " | " + result.text : "");
	}
}
