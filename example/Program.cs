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
	public static void Main()
	{
		Start();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			Run(line);
		}
	}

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

	public static void Run(string command)
	{
		var words = command.Split(' ');
		var seconds = words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var s) ? s : 0.02f;
		switch (words[0])
		{
			case "wait":
				Frames(seconds, () => { });
				break;
			case "key":
				Host.Frame(0.02f, Enum.Parse<KeyCode>(words[1]));
				break;
			case "drive":
				var car = Object.FindObjectOfType<PlayerCar>();
				Frames(seconds, () =>
				{
					var heading = car.TargetTrns.position - car.Trns.position;
					car.Rig.velocity = heading.normalized * 20f;
					car.Trns.rotation = Quaternion.Euler(0f, (float)(Math.Atan2(heading.x, heading.z) * 180 / Math.PI), 0f);
				});
				car.Rig.velocity = Vector3.zero;
				break;
			case "click":
				Host.Try(() => Host.All().First(g => g.name == words[1] && g.activeInHierarchy).GetComponent<Button>().onClick.Invoke());
				Host.Frame(0.02f);
				break;
			default:
				var name = words[0].Split('.');
				object target = Object.FindObjectsOfType<Component>().FirstOrDefault(c => c.GetType().Name == name[0]) ?? (object)Host.Find(name[0]);
				var arguments = words.Length > 1 ? new[] { int.TryParse(words[1], out var n) ? n : (object)bool.Parse(words[1]) } : new object[0];
				Host.Try(() => target.GetType().GetMethod(name[1]).Invoke(target, arguments));
				Host.Frame(0.02f);
				break;
		}
		Console.WriteLine("== " + SceneManager.GetActiveScene().name);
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

	private static void Frames(float seconds, Action hands)
	{
		for (var frame = 0; frame < Math.Round(seconds * 50); frame++)
		{
			hands();
			Host.Frame(0.02f);
		}
	}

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

	private static T Add<T>(GameObject target, params object[] fields) where T : Component, new()
	{
		var component = target.AddComponent<T>();
		for (var i = 0; i < fields.Length; i += 2)
		{
			Host.Set(component, (string)fields[i], fields[i + 1]);
		}
		return component;
	}

	private static Text Label(string name, GameObject parent, string text, bool active = true)
	{
		return Add<Text>(Make(name, parent, active), "text", text);
	}

	private static Image Picture(string name, GameObject parent)
	{
		return Add<Image>(Make(name, parent), "sprite", new Sprite());
	}

	private static GameObject Press(string name, GameObject parent, string text, Action click = null)
	{
		var button = Add<Button>(Label(name, parent, text).gameObject);
		button.onClick.AddListener(() => click?.Invoke());
		return button.gameObject;
	}

	private static void Menu()
	{
		var levels = Make("Levels", null, false);
		Press("Play", null, "Play", () => levels.SetActive(true));
		Add<MainMenu>(Make("MainMenu"), "_levelsPanel", levels);
		for (var id = 1; id <= 3; id++)
		{
			Add<Level>(Press("Level" + id, levels, "Level " + id), "levelID", id, "LockObject", Picture("Lock" + id, levels).gameObject, "BuyButton", Press("Buy" + id, levels, "Buy"));
		}
		Add<AdsManager>(Make("Ads"), "AppKey", "example-app-key");
		Add<AnalyticManager>(Make("Analytics"));
		var sound = Make("Sound");
		Add<SoundManager>(sound, "MusicSource", Add<AudioSource>(sound), "Gameclip", new AudioClip { name = "Game" });
		var promo = Make("Promo");
		var promoPanel = Make("PromoPanel", promo, false);
		Add<PromoManager>(promo, "_promoPanel", promoPanel, "_promoImage", Add<Image>(Make("PromoImage", promoPanel)));
		var achievements = Make("Achievements");
		var banner = Make("Banner", achievements, false);
		var panel = Make("AchievePanel", achievements, false);
		var item = Make("AchieveItem", Make("Prefabs", achievements, false));
		Add<AchieveItem>(item, "_image", Add<Image>(Make("ItemImage", item)), "_text", Label("ItemTitle", item, ""));
		Add<AchievementsManager>(achievements, "_achievePrefab", item, "_banner", Add<AchieveBanner>(banner, "_achievementImage", Add<Image>(Make("BannerImage", banner)), "_achievementText", Label("BannerTitle", banner, "")),
			"_achieveImages", new[] { new Sprite(), new Sprite(), new Sprite() }, "_achieveTexts", new[] { "First race", "First win", "Champion" },
			"_achievePanel", Add<AchievePanel>(panel, "_backButton", Press("AchieveBack", panel, "Back").GetComponent<Button>(), "_basePanel", Make("Items", panel).transform));
	}

	private static void Race()
	{
		Add<RCCCarCamera>(Make("MainCamera")).gameObject.tag = "MainCamera";
		Add<Camera>(Host.Find("MainCamera"));
		var track = Make("Track");
		var waypoints = Enumerable.Range(0, 8).Select(i => Make("Waypoint" + i, track).transform).ToArray();
		for (var i = 0; i < 8; i++)
		{
			waypoints[i].position = new Vector3(20f * (float)Math.Cos(i * Math.PI / 4), 0f, 20f * (float)Math.Sin(i * Math.PI / 4));
		}
		for (var i = 0; i < 8; i++)
		{
			var along = waypoints[i].position - waypoints[(i + 7) % 8].position;
			waypoints[i].rotation = Quaternion.Euler(0f, (float)(Math.Atan2(along.x, along.z) * 180 / Math.PI), 0f);
		}
		Add<TrackManager>(track, "Waypoints", waypoints);
		for (var i = 0; i < 5; i++)
		{
			var start = Make("Start" + i);
			start.transform.position = new Vector3(16f + 2f * i, 0f, -4f);
			start.transform.rotation = waypoints[0].rotation;
			Add<StartPositionScript>(start);
		}
		var car = Make("PlayerCar");
		Add<Rigidbody>(car);
		Add<RCCCarControllerV2>(car);
		Add<PlayerCar>(car);
		Add<Camera>(Make("Cockpit", car)).enabled = false;
		Add<AudioSource>(Make("Engine", car));
		for (var i = 2; i <= 5; i++)
		{
			Add<WaypointsTracker>(Make("Car" + i));
		}
		var game = Make("GamePanel");
		Add<GameManager>(Make("GameManager"), "_lapLabel", Label("LapLabel", game, "", false));
		Add<MinimapScript>(Make("Minimap"));
		var controls = Make("Controls");
		Picture("Arrows", Make("ControlsPanel", controls)).gameObject.SetActive(false);
		Add<ControlsManager>(controls, "_rootPanel", Host.Find("ControlsPanel"));
		Add<ScenePainterScript>(Make("Painter"), "MatsToPaint", new[] { new Material { name = "Road" } }, "DifColor", new Color(0.5f, 0.5f, 0.5f), "EmissionColor", new Color(0.1f, 0.1f, 0.1f));
		var pause = Make("PausePanel", null, false);
		var end = Make("EndPanel", null, false);
		Add<GameMenu>(Make("GameMenu"), "gamePanel", game, "pausePanel", pause, "endPanel", end, "loadingPanel", Label("Loading", null, "Loading...", false).gameObject, "VideoAdPanel", VideoAdPanel(),
			"PauseLapText", Label("PauseLap", pause, ""), "PausePositionText", Label("PausePosition", pause, ""), "WrongWayLabel", Label("WrongWay", game, "Wrong way!", false).gameObject,
			"SpeedometrText", Label("Speed", game, ""), "scoresLabel", Label("Score", end, ""), "positionLabel", Label("Position", end, ""));
		var menu = Make("Continue", null, false);
		Add<ContinueMenu>(menu, "VideoAdButton", Press("ContinueVideo", menu, "Watch").GetComponent<Button>(), "CancelButton", Press("ContinueCancel", menu, "Cancel").GetComponent<Button>(),
			"ContinueButton", Press("ContinueOk", menu, "Continue").GetComponent<Button>(), "FirstPanel", Label("FirstPanel", menu, "Continue the race?").gameObject, "SecondPanel", Label("SecondPanel", menu, "Watch a video to continue").gameObject);
	}

	private static void Shop()
	{
		var shop = Make("ShopPanel", null, false);
		var tuning = Make("TuningPanel", null, false);
		var cars = Make("Cars");
		var bodies = new GameObject[3];
		for (var i = 0; i < 3; i++)
		{
			bodies[i] = Label("Car" + i, cars, "Car " + (i + 1)).gameObject;
			Add<CarPainterScript>(bodies[i], "_bodyMaterial", new Material(), "_colors", new[] { new Color(1f, 0f, 0f), new Color(0f, 0f, 1f) });
		}
		Add<ShopManagerScript>(shop, "_pointsText", Label("ShopPoints", shop, ""));
		Add<TuningManagerScript>(tuning, "_pointsText", Label("TuningPoints", tuning, ""));
		var noCar = Label("NoCar", null, "No car equipped", false).gameObject;
		Add<TapToDisable>(noCar);
		Add<ShopMenu>(Make("ShopMenu"), "ShopPanel", shop, "TuningPanel", tuning, "NoCarPanel", noCar, "ShopMidPanel", Label("ShopMid", null, "Cars").gameObject,
			"CarContainer", Add<CarContainerScript>(cars, "_cars", bodies), "VideoAdPanel", VideoAdPanel());
	}

	private static RewardedAdPanelScript VideoAdPanel()
	{
		var panel = Make("VideoAd", null, false);
		return Add<RewardedAdPanelScript>(panel, "PanelTitle", Label("VideoTitle", panel, ""), "PanelText", Label("VideoText", panel, ""), "NoInternetPanel", Label("NoInternet", panel, "No internet connection", false).gameObject);
	}
}
