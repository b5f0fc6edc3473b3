/*
 * Plays the example scene through Scene.Tap commands and checks screens, texts, the bus and saved
 * values. The constructor wipes PlayerPrefs and loads a fresh scene before each test, and a test
 * that seeds PlayerPrefs calls Scene.Load again so the new scene reads them. Parallel runs are
 * turned off because the scene, the engine's roots and PlayerPrefs are static and shared by every
 * test. The helpers look objects up by name among active ones, so a hidden object counts as not
 * shown.
 */
using System.Linq;
using EazyTools.SoundManager;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test plays through the example's scene from a first start with nothing saved.
public class GameTests
{
	public GameTests ()
	{
		// Empties the in-memory prefs, including any read from a PlayerPrefs.txt already there,
		// without writing the file.
		PlayerPrefs.DeleteAll ();
		Scene.Load ();
	}

	static void Tap (params string[] lines)
	{
		foreach (string line in lines)
		{
			Scene.Tap (line);
		}
	}

	static string Screen () { return Scene.Game.GameScreens.Single (s => s.activeSelf).name; }
	/// <summary>
	/// Throws for a hidden object, since Find returns null for it.
	/// </summary>
	static string Text (string name) { return GameObject.Find (name).GetComponent<Text> ().text; }
	static bool Shown (string name) { return GameObject.Find (name) != null; }
	static string Paint () { return Scene.Game.VehicleBodyMaterial.mainTexture.name; }
	static Transform LevelButton (string levelNo) { return Scene.Game.LevelScreenContent.transform.Find (levelNo); }

	[Fact]
	public void StartRestoresProgressAndPaint ()
	{
		PlayerPrefs.SetInt (StaticKey.LevelCompleteByUser, 1);
		PlayerPrefs.SetInt (StaticKey.BusBodyNumber, 2);
		Scene.Load ();
		Assert.Equal (StaticScreenName.GameMenuScreen, Screen ());
		// One completed level unlocks levels 01 and 02 but not 03.
		Assert.Equal (new[] { true, true, false }, new[] { "01", "02", "03" }.Select (n => LevelButton (n).GetComponent<Button> ().interactable));
		Assert.Equal ("paint2", Paint ());
	}

	[Fact]
	public void LevelStarsFollowTheHighScores ()
	{
		PlayerPrefs.SetInt (StaticKey.LevelCompleteByUser, 2);
		PlayerPrefs.SetInt (StaticKey.LevelHighScoer + "01", 1500);
		PlayerPrefs.SetInt (StaticKey.LevelHighScoer + "02", 5000);
		Scene.Load ();
		// A best of 1500 lights one star and 5000 two, so the two-star limit is above 1500 and at
		// most 5000.
		Assert.True (LevelButton ("01").Find ("Star").GetChild (0).gameObject.activeSelf);
		Assert.False (LevelButton ("01").Find ("Star").GetChild (1).gameObject.activeSelf);
		Assert.True (LevelButton ("02").Find ("Star").GetChild (1).gameObject.activeSelf);
		Assert.False (LevelButton ("02").Find ("Star").GetChild (2).gameObject.activeSelf);
	}

	[Fact]
	public void SettingsAreKeptForTheNextStart ()
	{
		Tap ("GameSettingScreen", "volume 0.5", "sound off", "steering 1");
		Scene.Load ();
		// Load restores each setting from PlayerPrefs and applies it: volume 0.5 reaches the
		// global volume, sound off sets the sounds volume to 0, and music, never touched, stays
		// on.
		Assert.Equal (0.5f, Scene.Game.gameVolumeSlider.value);
		Assert.Equal (0.5f, SoundManager.globalVolume);
		Assert.False (Scene.Game.gameSoundToggle.isOn);
		Assert.Equal (0, SoundManager.globalSoundsVolume);
		Assert.True (Scene.Game.gameMusicToggle.isOn);
		Assert.Equal (1, Scene.Game.gameControllerSlider.value);
	}

	[Fact]
	public void LockedLevelsCannotBeChosen ()
	{
		Tap ("PlayGame", "level 02");
		Assert.Equal (StaticScreenName.GameLevelScreen, Screen ());
		Tap ("level 01");
		Assert.Equal (StaticScreenName.GamePlayScreen, Screen ());
	}

	[Fact]
	public void LevelStartsWithCountdownBusBayAndCamera ()
	{
		Tap ("PlayGame", "level 01");
		GameObject bus = GameObject.FindWithTag ("Bus");
		Assert.Equal ("Level 01", Text ("Level"));
		// Level 01 has 60 seconds. The countdown shows 4 at once and 1 after 2.5 s while the clock
		// stays at 01:00 and the handbrake is held; by 4.5 s the counter is gone, the handbrake is
		// off and the clock reads 00:59.
		Assert.Equal ("4", Text ("CounterText"));
		Assert.Equal ("01:00 ", Text ("Timer"));
		Assert.Equal (10, bus.transform.position.z);
		Assert.Equal (20, Scene.Game.parkingPrefabs.transform.position.x);
		Tap ("wait 2.5");
		Assert.Equal ("1", Text ("CounterText"));
		Assert.Equal ("01:00 ", Text ("Timer"));
		Assert.Equal (1, bus.GetComponent<RCC_CarControllerV3> ().handbrakeInput);
		Assert.Same (bus.transform, GameObject.Find ("RCCCamera").GetComponent<RCC_Camera> ().playerCar);
		Tap ("wait 2");
		Assert.False (Shown ("Counter"));
		Assert.Equal (0, bus.GetComponent<RCC_CarControllerV3> ().handbrakeInput);
		Assert.Equal ("00:59 ", Text ("Timer"));
	}

	[Fact]
	public void ParkingForFourSecondsCompletesTheLevel ()
	{
		// wait 5 clears the countdown; three seconds in the bay are not enough and four and a half
		// are.
		Tap ("PlayGame", "level 01", "wait 5", "park", "wait 3");
		Assert.Equal (StaticScreenName.GamePlayScreen, Screen ());
		Tap ("wait 1.5");
		Assert.Equal (StaticScreenName.GameCompleteScreen, Screen ());
		int score = int.Parse (Text ("Score"));
		Assert.InRange (score, 5890, 5910);
		Assert.Equal (Text ("Score"), Text ("HighScore"));
		// The bonus is a tenth of the score, rounded down, and with no coins at the start it is
		// the whole balance.
		Assert.Equal ((score / 10).ToString (), Text ("Bonus"));
		Assert.Equal (score / 10, CurrencyManager.instance.GetUserCurrency ());
		Assert.True (Shown ("Star3"));
		// PlayerPrefs stay in memory, so the reloaded scene sees the unlock without any file being
		// written.
		Scene.Load ();
		Assert.True (LevelButton ("02").GetComponent<Button> ().interactable);
		Tap ("PlayGame", "level 02", "wait 50", "park", "wait 5");
		Assert.Equal ("4400", Text ("Score"));
		Assert.True (Shown ("Star2"));
		Assert.False (Shown ("Star3"));
	}

	[Fact]
	public void LeavingTheBayStopsTheParkingCount ()
	{
		Tap ("PlayGame", "level 01", "wait 5", "park", "wait 2");
		Assert.True (Shown ("ParkingCounter"));
		// Leaving after two seconds in the bay hides the parking counter without ending the level,
		// and the clock keeps running.
		Tap ("leave", "wait 3.1");
		Assert.False (Shown ("ParkingCounter"));
		Assert.Equal (StaticScreenName.GamePlayScreen, Screen ());
		Assert.Equal ("00:55 ", Text ("Timer"));
	}

	[Fact]
	public void TimeUpOffersTenSecondsForAVideoThenEndsTheGame ()
	{
		// About four seconds of countdown plus level 01's 60 bring time up within 64 s.
		Tap ("PlayGame", "level 01", "wait 64");
		Assert.Equal ("Time Up", Text ("Timer"));
		Assert.True (Shown ("AddTime"));
		// The video here always finishes at once, so Resurgence adds ten seconds and uses one of
		// the three extensions, leaving 2.
		Tap ("Resurgence");
		Assert.False (Shown ("AddTime"));
		Assert.Equal ("00:10 ", Text ("Timer"));
		Assert.Equal (2, SavaDataManger.InAddTime);
		SavaDataManger.SetAddTimeNum (0);
		Tap ("wait 11");
		Assert.Equal (StaticScreenName.GameOverScreen, Screen ());
	}

	[Fact]
	public void NextLevelAndRestartStartALevel ()
	{
		Tap ("PlayGame", "level 01", "wait 5", "park", "wait 5", "PlayNextLevel");
		Assert.Equal ("Level 02", Text ("Level"));
		Tap ("wait 5", "park", "wait 5", "GameRestart");
		Assert.Equal ("Level 02", Text ("Level"));
		GameObject bus = GameObject.FindWithTag ("Bus");
		// Restart puts a new bus at level 02's start point, z = 2·10; restarting from the pause
		// screen replaces the bus object too.
		Assert.Equal (20, bus.transform.position.z);
		Tap ("GamePause", "GameRestart");
		Assert.NotSame (bus, GameObject.FindWithTag ("Bus"));
	}

	[Fact]
	public void PauseResumeBackAndExitDialog ()
	{
		Tap ("PlayGame", "level 01", "wait 4.5", "GamePause", "wait 2", "GameResume");
		// The clock reads as it did before the pause, so the two paused seconds are not counted.
		Assert.Equal ("00:59 ", Text ("Timer"));
		Tap ("GamePause", "GameMenuScreen", "GameSettingScreen", "BackButton");
		Assert.Equal (StaticScreenName.GameMenuScreen, Screen ());
		Tap ("ExitGame");
		Assert.Equal (StaticScreenName.GameExitScreen, Screen ());
		Tap ("No");
		Assert.Equal (StaticScreenName.GameMenuScreen, Screen ());
		// Back from a screen reached through the shop returns to the shop, not to the menu.
		Tap ("GameShopScreen", "PlayGame", "BackButton");
		Assert.Equal (StaticScreenName.GameShopScreen, Screen ());
		Tap ("BackButton");
		Assert.Equal (StaticScreenName.GameMenuScreen, Screen ());
	}

	[Fact]
	public void ShopBuysAPaintOnlyWithEnoughCoins ()
	{
		PlayerPrefs.SetInt (StaticKey.UserCurrency, 600);
		// Paint 1 is shown on the bus before it is bought; 600 coins cover its 500 and leave 100,
		// while paint 2's 1000 is too dear, so nothing is spent and Play stays hidden.
		Tap ("GameShopScreen", "NextBody");
		Assert.Equal ("Price: 500", Text ("Price"));
		Assert.False (Shown ("Play"));
		Assert.Equal ("paint1", Paint ());
		Tap ("BuyBus");
		Assert.Equal ("Coins: 100", Text ("Currency"));
		Assert.True (Shown ("Play"));
		Tap ("NextBody", "BuyBus");
		Assert.Equal ("Coins: 100", Text ("Currency"));
		Assert.False (Shown ("Play"));
		Assert.False (Shown ("NextBody"));
		Tap ("PreviousBody", "SelectVehicleBody");
		Assert.Equal ("bus1", Scene.Game.BusImage.sprite.name);
		Assert.Equal (1, PlayerPrefs.GetInt (StaticKey.BusBodyNumber));
	}

	[Fact]
	public void LanguageSwitchRefreshesTheSettingsTexts ()
	{
		// Needs Language.txt and logo_cn.png in a Resources folder beside the test binaries, where
		// Resources.Load looks.
		Tap ("GameSettingScreen", "ChangeTemLanguage");
		Assert.Equal ("设置", Text ("Title"));
		Assert.Equal ("简体中文", Text ("LanguageName"));
		Assert.Equal ("logo_cn", GameObject.Find ("LanguageIcon").GetComponent<Image> ().sprite.name);
		Tap ("ChangeTemLanguage");
		Assert.Equal ("Settings", Text ("Title"));
	}

	[Fact]
	public void ShopTextsAndTheDailyItemOnceADay ()
	{
		// With Guide set the daily item shows on the first shop visit, and a reload on the same
		// day keeps it hidden until its button is tapped; without Guide, the next test sees the
		// guide and no daily item.
		PlayerPrefs.SetInt ("Guide", 1);
		Tap ("GameShopScreen");
		Assert.Equal ("Play", Text ("PlayText"));
		Assert.Equal ("Daily Reward", Text ("DailyText"));
		Assert.True (Shown ("DailyItem"));
		Scene.Load ();
		Tap ("GameShopScreen");
		Assert.False (Shown ("DailyItem"));
		Tap ("OnClickDAyItem");
		Assert.True (Shown ("DailyItem"));
	}

	[Fact]
	public void GuideShowsUntilClosed ()
	{
		Tap ("GameShopScreen");
		Assert.True (Shown ("Guide"));
		Assert.False (Shown ("DailyItem"));
		Tap ("BackButton", "PlayGame", "level 01", "wait 5");
		Assert.True (Shown ("Guide"));
		Tap ("OnCloseGuide");
		Assert.False (Shown ("Guide"));
		Tap ("GamePause", "GameMenuScreen", "GameSettingScreen");
		Assert.False (Shown ("Guide"));
		// Closing the guide once keeps the settings guide hidden too, and the steering Controller
		// then shows.
		Assert.True (Shown ("Controller"));
	}

	[Fact]
	public void DeletingAllProgressLocksTheLevelsAgain ()
	{
		PlayerPrefs.SetInt (StaticKey.LevelCompleteByUser, 2);
		Tap ("DeleteAllGameProgress");
		Scene.Load ();
		Assert.False (LevelButton ("02").GetComponent<Button> ().interactable);
	}
}
