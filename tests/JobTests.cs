// A test a job, played through the example. Script steps are commands, or checks of the last one's output: ">" has, "!" lacks.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	/// <summary>
	/// Each '|'-separated step goes to Program.Run; Race opens Level1 from the menu, and the short
	/// wait comes before checks of the new scene.
	/// </summary>
	private const string Race = "click Play|click Level1|wait 0.02|";
	/// <summary>
	/// As job 4 shows with two drives of 7, 14 units covers both laps, and the 3-second wait
	/// reaches the score screen.
	/// </summary>
	private const string End = Race + "drive 14|wait 3|";
	private const string Shop = Race + "GameMenu.OnShop|wait 0.02|";

	/// <summary>
	/// Set in the static constructor, so it is in place before any test runs; WWW requests then go
	/// through the local PromoServer on the port Start returns.
	/// </summary>
	static JobTests() => Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + PromoServer.Start(0));

	[Theory]
	[InlineData("1 level select", "click Play|click Level2|wait 0.02|>== Menu\nLevel1: Level 1\nLevel2: Level 2\nLock2\nBuy2: Buy\nLevel3: Level 3\n|click Level1|wait 0.02|>== Level1", "Level3=1")]
	[InlineData("2 achievements", "AchievementsManager.ShowAchievePanel|>Item (faded)\nItem: First race\nItem\nItem: First win\nItem (faded)\n|click AchieveBack|!Item", "Achieve1=1")]
	[InlineData("3 achievement earned", "AchievementsManager.ShowAchievementBanner 0|AchievementsManager.ShowAchievePanel|AchievementsManager.ShowAchievementBanner 1|>Banner\nBanner: First win\n|>Item\nItem: First race\nItem\nItem: First win\n|AchieveBanner.OnAnimEnd|!Banner")]
	[InlineData("4 race", Race + "drive 7|>LapLabel: Lap 2/2|drive 7|wait 3|>Score: + 15\nPosition: 1/5|GameMenu.OnShop|wait 0.02|>ShopPoints: 15")]
	[InlineData("5 speedometer", Race + "drive 2.5|>Speed: 72 km/h")]
	[InlineData("8 race menus", Race + "key Escape|GameMenu.OnRestart|wait 0.02|>== Level1\nSpeed|GameMenu.OnMenu|>Loading: Loading...|wait 0.02|>== Menu\nPlay|" + Race + "GameMenu.OnNextLevel|wait 0.02|>== Menu\nLevel1")]
	[InlineData("9 double points", End + ">VideoTitle: Double points|RewardedAdPanelScript.OnAdClick|>Ad: rewarded video|>Score: + 30\n|GameMenu.OnShop|wait 0.02|>ShopPoints: 30")]
	[InlineData("11 continue menu", End + "Continue.SetActive true|>FirstPanel|click Watch|!FirstPanel|>SecondPanel|click Cancel|>Score: 15\n|click Ok|>Score: 30\n")]
	[InlineData("12 promo", Race + "Continue.SetActive true|click Cancel|>PromoImage|PromoManager.OnClickPromo|>Open URL: https://store.example/|!PromoImage|click Cancel|!PromoImage")]
	[InlineData("13 shop", Shop + ">ShopPoints: 0\nCar0: Car 1\nShopMid|ShopMenu.ShowTuning|>TuningPoints: 0|ShopMenu.OnPlay|wait 0.02|>== Menu\nLevel1|" + Shop + "ShopMenu.OnBack|wait 0.02|>== Menu\nPlay")]
	[InlineData("13 no car", Shop + "ShopMenu.OnPlay|>NoCar|TapToDisable.OnClick|!NoCar|>ShopMid", "Equiped0=-1")]
	[InlineData("15 points by video", Shop + "ShopMenu.AddPoints|RewardedAdPanelScript.OnAdClick|>ShopPoints: 500|ShopMenu.ShowTuning|ShopMenu.NotEnoughPoints|>VideoTitle: Not enough points|RewardedAdPanelScript.OnAdClick|>TuningPoints: 1000")]
	public void Job(string job, string script, string pref = "=0")
	{
		// Prefs are written after Host.Reset and before Program.Start, so they are in place when
		// the game starts; "Level3=1" splits into key Level3 and value 1, and a value that is not
		// a number makes int.Parse throw.
		Host.Reset();
		PlayerPrefs.SetInt(pref.Split('=')[0], int.Parse(pref.Split('=')[1]));
		Program.Start();
		Play(script);
	}

	private static void Play(string script)
	{
		var output = new StringWriter();
		var last = "";
		// Output piles up in one writer across all steps of this call.
		Console.SetOut(output);
		// TrimEnd drops the closing '|' so no step is empty; an empty step would throw at step[0].
		foreach (var step in script.TrimEnd('|').Split('|'))
		{
			if (step[0] == '>' || step[0] == '!')
			{
				// '>' needs the text present and '!' needs it absent, both in the last command's
				// output only, so checks in a row test the same output; the step itself is the
				// failure message.
				Assert.True(last.Contains(step.Substring(1)) == (step[0] == '>'), step);
				continue;
			}
			// With 40 characters written before the step, last gets only what the step adds from
			// index 40 on.
			var from = output.GetStringBuilder().Length;
			Program.Run(step);
			last = output.ToString().Substring(from);
		}
		// Any "Exception" from any step of this call fails the test, even one whose checks passed.
		Assert.DoesNotContain("Exception", output.ToString());
	}

	[Fact]
	public void StuckAndWrongWay()
	{
		Job("6", Race + "drive 0.5");
		var car = Object.FindObjectOfType<PlayerCar>().Trns;
		// Euler(0, 180, 0): half angle 90°, so cy = 0, sy = 1, cx = cz = 1, giving (0, 1, 0, 0), a
		// half turn about y.
		car.rotation = Quaternion.Euler(0f, 180f, 0f);
		// The reversed car shows WrongWay; two seconds later the label is gone and the car must
		// sit exactly on Waypoint0.
		Play("wait 0.1|>WrongWay|wait 2|!WrongWay");
		Assert.Equal(Host.Find("Waypoint0").transform.position, car.position);
	}

	[Fact]
	public void Pause()
	{
		Job("7", Race + "key Escape|>Ad: interstitial|>PauseLap: Lap 1/2\nPausePosition: 1/5|!Speed");
		var engine = Host.Find("Engine").GetComponent<AudioSource>();
		// The first Escape must stop time, pause all audio and disable the engine's source; the
		// second must undo each.
		Assert.True(Time.timeScale == 0f && AudioListener.pause && !engine.enabled);
		Play("key Escape|>Speed");
		Assert.True(Time.timeScale == 1f && !AudioListener.pause && engine.enabled);
	}

	[Fact]
	public void NoInternet()
	{
		Job("10", Shop + "ShopMenu.AddPoints");
		// Going offline only after reaching the shop keeps earlier steps online; the ad click must
		// then show NoInternet, no ad, and clear within 2 seconds.
		Host.Online = false;
		Play("RewardedAdPanelScript.OnAdClick|>NoInternet|!Ad:|wait 2|!NoInternet");
	}

	[Fact]
	public void CarColour()
	{
		Job("14", Shop + "ShopMenu.SetCar 2|ShopMenu.SetCarColor 1|>Car2: Car 3");
		var painter = Host.Find("Car2").GetComponent<CarPainterScript>();
		// The painter's material is the first field Host.Fields returns; colour 1 must be pure
		// blue, alpha defaulting to 1.
		Assert.Equal(new Color(0f, 0f, 1f), ((Material)Host.Fields(painter.GetType()).First().GetValue(painter)).GetColor("_Color"));
	}

	[Fact]
	public void Controls()
	{
		// ControlType 0 hides the arrows and steers by accelerometer; the second run, with the
		// default pref, shows them.
		Job("16", Race + "!Arrows", "ControlType=0");
		Assert.True(Object.FindObjectOfType<RCCCarControllerV2>().useAccelerometerForSteer);
		Job("16", Race + ">Arrows");
	}

	[Fact]
	public void CameraSwitch()
	{
		Job("17", Race + "PlayerCar.ChangeCamera");
		// Camera.main needs an enabled camera tagged MainCamera, so null here means the main
		// camera was switched off.
		Assert.True(Host.Find("Cockpit").GetComponent<Camera>().enabled && Camera.main == null);
		Play("PlayerCar.ChangeCamera");
		Assert.Equal("MainCamera", Camera.main.name);
	}

	[Fact]
	public void SceneColoursAndMusic()
	{
		Job("18, 19", Race);
		var material = Object.FindObjectOfType<ScenePainterScript>().MatsToPaint[0];
		// The stub's GetColor throws for a name never set, so this also proves both colours were
		// written.
		Assert.Equal((new Color(0.5f, 0.5f, 0.5f), new Color(0.1f, 0.1f, 0.1f)), (material.GetColor("_DiffuseColor"), material.GetColor("_EmissionColor")));
		var music = SoundManager.Instance.MusicSource;
		// In the stub only Play sets isPlaying, so true means the game clip was started.
		Assert.True(music.clip == SoundManager.Instance.Gameclip && music.isPlaying);
	}

	[Fact]
	public void Minimap()
	{
		Job("20", Race + "drive 1");
		Vector3 car = Object.FindObjectOfType<PlayerCar>().Trns.position, map = Object.FindObjectOfType<MinimapScript>().transform.position;
		// Only x and z are compared, so the minimap may sit at any height.
		Assert.Equal((car.x, car.z), (map.x, map.z));
	}
}
