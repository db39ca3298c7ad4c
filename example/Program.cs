// The engine's part: builds in code what each scene holds, loads the menu and runs the player loop on typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// Builds the game once, then hands each console line to Run until input ends.
	/// </summary>
	public static void Main()
	{
		Start();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			Run(line);
		}
	}

	/// <summary>
	/// Registration order gives the build indexes LevelsInfo.LoadLevel uses: Menu 0, Level1 to
	/// Level3 get 1 to 3, Shop 4. Load acts only on the next frame, so this one-frame wait (0.02 ×
	/// 50 = 1) builds the menu and runs its Awake and Start.
	/// </summary>
	public static void Start()
	{
		Host.Register("Menu", Menu);
		for (var level = 1; level <= 3; level++)
		{
			Host.Register("Level" + level, Race);
		}
		Host.Register("Shop", Shop);
		Host.Load("Menu");
		Run("wait 0.02");
	}

	/// <summary>
	/// The click &lt;name&gt; command presses the first active object with that name. The wait
	/// &lt;s&gt; and drive &lt;s&gt; commands run 50 frames per game second. The key
	/// &lt;KeyCode&gt; command runs one frame with that key down. Any other word is read as
	/// Type.Method with int or bool arguments and called by reflection. Every command ends by
	/// printing the scene and what active objects show.
	/// </summary>
	public static void Run(string command)
	{
		var words = command.Split(' ');
		var timed = words[0] == "wait" || words[0] == "drive";
		// The car is looked up before the command runs, so drive needs a PlayerCar that is already
		// active.
		var car = Object.FindObjectOfType<PlayerCar>();
		// A failing command, even one that fails inside the reflected method, prints an Exception
		// line, and its frames still run.
		Host.Try(() =>
		{
			var name = words[0].Split('.');
			if (words[0] == "click")
			{
				Host.All().First(g => g.name == words[1] && g.activeInHierarchy).GetComponent<Button>().onClick.Invoke();
			}
			else if (!timed && words[0] != "key")
			{
				// The receiver is the first active component whose class has that name, or else an
				// object of that name, active or not, as in GameManager.AddScore 10 or
				// Arrows.SetActive true.
				object target = Object.FindObjectsOfType<Component>().FirstOrDefault(c => c.GetType().Name == name[0]) ?? (object)Host.Find(name[0]);
				// Each argument is parsed as an int when possible and otherwise as a bool, so any
				// other word throws; an overloaded method name throws too.
				target.GetType().GetMethod(name[1]).Invoke(target, words.Skip(1).Select(w => int.TryParse(w, out var n) ? n : (object)bool.Parse(w)).ToArray());
			}
		});
		// A timed command runs seconds × 50 frames of 0.02 s, rounded, and reads a dot as the
		// decimal point in any culture: wait 1.5 runs 75 frames.
		for (var frame = 0; frame < (timed ? Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 50) : 1); frame++)
		{
			if (words[0] == "drive")
			{
				// The car is re-aimed at its current target every frame at 20 units per second,
				// which is 0.4 units per fixed step.
				var heading = car.TargetTrns.position - car.Trns.position;
				car.Rig.velocity = heading.normalized * 20f;
				car.Trns.rotation = Facing(heading);
			}
			Host.Frame(0.02f, words[0] == "key" ? Enum.Parse<KeyCode>(words[1]) : KeyCode.None);
		}
		if (words[0] == "drive")
		{
			// Stops the car so it does not roll on through later commands' frames.
			car.Rig.velocity = Vector3.zero;
		}
		Console.WriteLine("== " + SceneManager.GetActiveScene().name);
		// Lists every Text, and every Image with a sprite, on objects active in the hierarchy,
		// enabled or not, in tree order; faded means alpha below 1.
		foreach (var graphic in Object.FindObjectsOfType<Behaviour>())
		{
			if (graphic is Text text)
			{
				Console.WriteLine(text.name + ": " + text.text);
			}
			if (graphic is Image image && image.sprite != null)
			{
				Console.WriteLine(image.name + (image.color.a < 1f ? " (faded)" : ""));
			}
		}
	}

	/// <summary>
	/// Gives the yaw in degrees, turning from +z toward +x and ignoring y: a heading along +x gives
	/// 90, along -z gives 180.
	/// </summary>
	private static Quaternion Facing(Vector3 along) => Quaternion.Euler(0f, (float)(Math.Atan2(along.x, along.z) * 180 / Math.PI), 0f);

	/// <summary>
	/// SetActive runs Host.Wake, which makes no Awake calls while a scene is being built.
	/// </summary>
	private static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var made = new GameObject(name);
		if (parent)
		{
			made.transform.SetParent(parent.transform);
		}
		made.SetActive(active);
		return made;
	}

	// Sets the inspector fields, given as name and value in turn, as a scene file would.
	private static T Add<T>(GameObject target, params object[] fields) where T : Component, new()
	{
		var component = target.AddComponent<T>();
		// fields holds name, value pairs; Host.Set throws when neither the type nor a base type
		// declares that name.
		for (var i = 0; i < fields.Length; i += 2)
		{
			Host.Set(component, (string)fields[i], fields[i + 1]);
		}
		return component;
	}

	private static Text Label(string name, GameObject parent, string text = "", bool active = true) => Add<Text>(Make(name, parent, active), "text", text);

	private static Button Press(string name, GameObject parent, string text) => Add<Button>(Label(name, parent, text).gameObject);

	private static Image Picture(string name, GameObject parent, Sprite sprite = null) => Add<Image>(Make(name, parent), "sprite", sprite);

	private static void Menu()
	{
		var levels = Make("Levels", null, false);
		Press("Play", null, "Play").onClick.AddListener(() => levels.SetActive(true));
		Add<MainMenu>(Make("MainMenu"), "_levelsPanel", levels);
		for (var id = 1; id <= 3; id++)
		{
			Add<Level>(Press("Level" + id, levels, "Level " + id).gameObject, "levelID", id, "LockObject", Picture("Lock" + id, levels, new Sprite()).gameObject, "BuyButton", Press("Buy" + id, levels, "Buy").gameObject);
		}
		Add<AdsManager>(Make("Ads"), "AppKey", "example-app-key");
		Add<AnalyticManager>(Make("Analytics"));
		var sound = Make("Sound");
		Add<SoundManager>(sound, "MusicSource", Add<AudioSource>(sound), "Gameclip", new AudioClip());
		var promo = Make("Promo");
		var promoPanel = Make("PromoPanel", promo, false);
		Add<PromoManager>(promo, "_promoPanel", promoPanel, "_promoImage", Picture("PromoImage", promoPanel));
		var achievements = Make("Achievements");
		var banner = Make("Banner", achievements, false);
		var panel = Make("AchievePanel", achievements, false);
		// The Item template sits under an inactive Prefabs object, so it never wakes or prints;
		// Instantiate points each copy's fields at its own Image and Text.
		var item = Make("Item", Make("Prefabs", achievements, false));
		Add<AchieveItem>(item, "_image", Add<Image>(item), "_text", Add<Text>(item));
		Add<AchievementsManager>(achievements, "_achievePrefab", item, "_achieveImages", new[] { new Sprite(), new Sprite(), new Sprite() }, "_achieveTexts", new[] { "First race", "First win", "Champion" },
			"_banner", Add<AchieveBanner>(banner, "_achievementImage", Add<Image>(banner), "_achievementText", Add<Text>(banner)),
			"_achievePanel", Add<AchievePanel>(panel, "_backButton", Press("AchieveBack", panel, "Back"), "_basePanel", panel.transform));
	}

	private static void Race()
	{
		var eye = Make("MainCamera");
		eye.tag = "MainCamera";
		Add<Camera>(eye);
		Add<RCCCarCamera>(eye);
		// Waypoint i lies on a circle of radius 20 at i × 45 degrees: waypoint 0 is at (20, 0, 0)
		// and waypoint 2 at about (0, 0, 20).
		Func<int, Vector3> around = i => new Vector3(20f * (float)Math.Cos(i * Math.PI / 4), 0f, 20f * (float)Math.Sin(i * Math.PI / 4));
		var waypoints = Enumerable.Range(0, 8).Select(i => Make("Waypoint" + i).transform).ToArray();
		foreach (var i in Enumerable.Range(0, 8))
		{
			waypoints[i].position = around(i);
			// Each waypoint faces along the chord from its predecessor; for waypoint 0, around(-1)
			// is the spot of waypoint 7, which closes the loop.
			waypoints[i].rotation = Facing(around(i) - around(i - 1));
		}
		Add<TrackManager>(Make("Track"), "Waypoints", waypoints);
		foreach (var i in Enumerable.Range(0, 5))
		{
			var start = Add<StartPositionScript>(Make("Start" + i)).transform;
			start.position = new Vector3(16f + 2f * i, 0f, -4f);
			start.rotation = waypoints[0].rotation;
		}
		var car = Make("PlayerCar");
		Add<Rigidbody>(car);
		Add<RCCCarControllerV2>(car);
		Add<PlayerCar>(car);
		Add<Camera>(Make("Cockpit", car)).enabled = false;
		Add<AudioSource>(Make("Engine", car));
		foreach (var i in Enumerable.Range(2, 4))
		{
			// Car2 to Car5 get no Rigidbody, so the fixed step never moves them.
			Add<WaypointsTracker>(Make("Car" + i));
		}
		var game = Make("GamePanel");
		Add<GameManager>(Make("GameManager"), "_lapLabel", Label("LapLabel", game, "", false));
		Add<MinimapScript>(Make("Minimap"));
		var controls = Make("Controls");
		Add<ControlsManager>(controls, "_rootPanel", Picture("Arrows", Make("ControlsPanel", controls), new Sprite()).transform.parent.gameObject);
		Host.Find("Arrows").SetActive(false);
		Add<ScenePainterScript>(Make("Painter"), "MatsToPaint", new[] { new Material() }, "DifColor", new Color(0.5f, 0.5f, 0.5f), "EmissionColor", new Color(0.1f, 0.1f, 0.1f));
		var pause = Make("PausePanel", null, false);
		var end = Make("EndPanel", null, false);
		Add<GameMenu>(Make("GameMenu"), "gamePanel", game, "pausePanel", pause, "endPanel", end, "loadingPanel", Label("Loading", null, "Loading...", false).gameObject, "VideoAdPanel", VideoAdPanel(),
			"PauseLapText", Label("PauseLap", pause), "PausePositionText", Label("PausePosition", pause), "WrongWayLabel", Label("WrongWay", game, "Wrong way!", false).gameObject,
			"SpeedometrText", Label("Speed", game), "scoresLabel", Label("Score", end), "positionLabel", Label("Position", end));
		var menu = Make("Continue", null, false);
		Add<ContinueMenu>(menu, "VideoAdButton", Press("Watch", menu, "Watch"), "CancelButton", Press("Cancel", menu, "Cancel"), "ContinueButton", Press("Ok", menu, "Continue"),
			"FirstPanel", Label("FirstPanel", menu, "Continue?").gameObject, "SecondPanel", Label("SecondPanel", menu, "Watch to continue").gameObject);
	}

	private static void Shop()
	{
		var shop = Make("ShopPanel", null, false);
		var tuning = Make("TuningPanel", null, false);
		var cars = Make("Cars");
		var bodies = Enumerable.Range(0, 3).Select(i => Add<CarPainterScript>(Label("Car" + i, cars, "Car " + (i + 1)).gameObject, "_bodyMaterial", new Material(), "_colors", new[] { new Color(1f, 0f, 0f), new Color(0f, 0f, 1f) }).gameObject).ToArray();
		Add<ShopManagerScript>(shop, "_pointsText", Label("ShopPoints", shop));
		Add<TuningManagerScript>(tuning, "_pointsText", Label("TuningPoints", tuning));
		Add<ShopMenu>(Make("ShopMenu"), "ShopPanel", shop, "TuningPanel", tuning, "NoCarPanel", Add<TapToDisable>(Label("NoCar", null, "No car", false).gameObject).gameObject,
			"ShopMidPanel", Label("ShopMid", null, "Cars").gameObject, "CarContainer", Add<CarContainerScript>(cars, "_cars", bodies), "VideoAdPanel", VideoAdPanel());
	}

	private static RewardedAdPanelScript VideoAdPanel()
	{
		var panel = Make("VideoAd", null, false);
		return Add<RewardedAdPanelScript>(panel, "PanelTitle", Label("VideoTitle", panel), "PanelText", Label("VideoText", panel), "NoInternetPanel", Label("NoInternet", panel, "No internet", false).gameObject);
	}
}
