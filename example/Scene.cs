/*
 * Builds the game's scene in code, binding each button, slider and toggle to a method of one
 * GamePlay component, and stands in for the taps and frames the engine would deliver. Load must
 * run first: it resets the engine, fills Game and screens, and runs a frame so scripts start; Tap
 * and Print then use what it built. Tap turns a command into a press, a control change, a wait or
 * a bus move, then runs a frame, and Print writes the visible screen tree. Objects are later found
 * by the names given here, so those names double as commands and test lookups.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The scene that the engine would load, built in code, and the taps that the engine would pass on.
public static class Scene
{
	/// <summary>
	/// Game time per simulated frame; Run turns a span of seconds into a whole number of these
	/// frames.
	/// </summary>
	public const float FrameTime = 0.02f;
	/// <summary>
	/// Set anew by every Load; listeners wired by an earlier Load stay bound to the old instance,
	/// whose objects are no longer in the engine's roots.
	/// </summary>
	public static GamePlay Game;
	/// <summary>
	/// Parent of every screen and helper object; kept inactive while Load builds so its behaviours
	/// get OnEnable only once every field is set.
	/// </summary>
	static GameObject root;
	static List<GameObject> screens;

	/// <summary>
	/// Creating the object makes it a root first, then SetParent moves it under parent after its
	/// earlier siblings, so child order is creation order, which Print and GetChild indexes rely
	/// on.
	/// </summary>
	static GameObject Make (string name, GameObject parent)
	{
		GameObject item = new GameObject (name);
		item.transform.SetParent (parent.transform, false);
		return item;
	}

	static T Add<T> (string name, GameObject parent) where T : Component, new ()
	{
		return Make (name, parent).AddComponent<T> ();
	}

	static GameObject Label (string name, GameObject parent)
	{
		return Add<Text> (name, parent).gameObject;
	}

	static GameObject Button (string name, GameObject parent, Action call)
	{
		Button button = Add<Button> (name, parent);
		button.onClick.AddListener (call);
		return button.gameObject;
	}

	static GameObject Screen (string name)
	{
		GameObject screen = Make (name, root);
		screens.Add (screen);
		return screen;
	}

	/// <summary>
	/// Each guide starts hidden with its own close button bound to Game.OnCloseGuide; its Animator
	/// is handed back through animator so the owner can keep it.
	/// </summary>
	static GameObject Guide (GameObject parent, out Animator animator)
	{
		GameObject guide = Make ("Guide", parent);
		animator = guide.AddComponent<Animator> ();
		Button ("OnCloseGuide", guide, Game.OnCloseGuide);
		guide.SetActive (false);
		return guide;
	}

	public static void Load ()
	{
		// Makes float.Parse in Tap and the numbers Print writes use a dot, as in "0.5", whatever
		// the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Drops the previous scene's roots and coroutines and sets timeScale back to 1, so a
		// second Load starts fresh at full speed; PlayerPrefs are left alone, which is how
		// progress survives a reload.
		Engine.Clear ();
		root = new GameObject ("Scene");
		root.SetActive (false);
		screens = new List<GameObject> ();
		// Templates live under this inactive holder, so Find, FindWithTag and Update skip them;
		// the templates themselves stay active, so copies made from them start active.
		GameObject prefabs = Make ("Prefabs", root);
		prefabs.SetActive (false);
		// Must exist before any Button call below, because every listener is bound to this
		// instance.
		Game = Make ("GamePlay", root).AddComponent<GamePlay> ();

		GameObject menu = Screen (StaticScreenName.GameMenuScreen);
		Button ("PlayGame", menu, Game.PlayGame);
		Button ("GameShopScreen", menu, Game.GameShopScreen);
		Button ("GameSettingScreen", menu, Game.GameSettingScreen);
		Button ("ExitGame", menu, Game.ExitGame);
		Button ("DeleteAllGameProgress", menu, Game.DeleteAllGameProgress);

		GameObject levels = Game.LevelScreenPanel = Screen (StaticScreenName.GameLevelScreen);
		Game.LevelScreenContent = Make ("LevelScreenContent", levels);
		Game.scrollbar = Add<Scrollbar> ("Scrollbar", levels).gameObject;
		GameObject levelBack = Button ("BackButton", levels, Game.BackButton);
		// Level button template: a Button with a Text child and a Star child holding Star1 to
		// Star3, all hidden, so a star is lit by activating it.
		Game.Button = Make ("LevelButton", prefabs);
		Game.Button.tag = "LevelNo";
		Game.Button.AddComponent<Button> ();
		Label ("Text", Game.Button);
		GameObject star = Make ("Star", Game.Button);
		for (int i = 1; i <= 3; i++)
		{
			Make ("Star" + i, star).SetActive (false);
		}
		Game.UILevelNo = 3;
		Game.AllLevels = Make ("AllLevels", root);
		// Levels are named "01" to "03"; LevelCompleteTime is 30 + 30·i, giving 60, 90 and 120
		// seconds. The start point is (0, 0, 10·i) and the parking point (20, 0, 10·i), so for
		// level 2 they are (0, 0, 20) and (20, 0, 20), 20 units apart.
		for (int i = 1; i <= 3; i++)
		{
			GameObject level = Make (i.ToString ("00"), Game.AllLevels);
			level.AddComponent<LevelSetting> ().LevelCompleteTime = 30 + 30 * i;
			Make ("Vehicle Start Point", level).transform.position = new Vector3 (0, 0, 10 * i);
			Make ("Vehicle Parking Point", level).transform.position = new Vector3 (20, 0, 10 * i);
		}
		// The bus template has the "Bus" tag but sits under inactive Prefabs, so FindWithTag finds
		// only a copy placed in the scene.
		Game.vehicleRefrance = Make ("Bus", prefabs);
		Game.vehicleRefrance.tag = "Bus";
		Game.vehicleRefrance.AddComponent<RCC_CarControllerV3> ();
		// Parking measures the bus's distance to this object, and Tap's park moves the bus onto
		// it; the tests expect it at the level's parking point once a level starts.
		Game.parkingPrefabs = Make ("Parking", root);
		Game.parkingScript = Game.parkingPrefabs.AddComponent<Parking> ();
		Game.rccCamera = Make ("RCCCamera", root);
		Game.rccCamera.AddComponent<RCC_Camera> ();
		Game.OBjBus = Make ("ShopBus", root);

		GameObject play = Screen (StaticScreenName.GamePlayScreen);
		Game.levelNoText = Add<Text> ("Level", play);
		Game.timerText = Add<Text> ("Timer", play);
		Game.GO_Counter = Make ("Counter", play);
		Label ("CounterText", Game.GO_Counter);
		Game.parkingCounter = Make ("ParkingCounter", play);
		Label ("ParkingText", Game.parkingCounter);
		Game.timeLeftAler = Make ("TimeAlert", play);
		Label ("AlertText", Game.timeLeftAler);
		Game.timeLeftAlerShow = Make ("TimeAlertShow", play);
		Game.timeLeftAlerHide = Make ("TimeAlertHide", play);
		Game.timeLeftAlerHide.transform.position = new Vector3 (0, 100, 0);
		Game.timeLeftAlerShow.SetActive (false);
		Game.timeLeftAlerHide.SetActive (false);
		Button ("GamePause", play, Game.GamePause);
		Game.GuidePlane = Guide (play, out Game.GuideAni);
		Game.AddTimeDIalog = Make ("AddTime", play);
		Button ("Resurgence", Game.AddTimeDIalog, Game.Resurgence);
		Button ("CloseResur", Game.AddTimeDIalog, Game.CloseResur);
		Game.AddTimeDIalog.SetActive (false);

		GameObject pause = Screen (StaticScreenName.GamePauseScreen);
		Button ("GameResume", pause, Game.GameResume);
		Button ("GameRestart", pause, Game.GameRestart);
		Button ("GameMenuScreen", pause, Game.GameMenuScreen);

		GameObject over = Screen (StaticScreenName.GameOverScreen);
		// Several screens have buttons named GameRestart and GameMenuScreen; a tap presses the
		// first active object with the name, which is the button on the screen showing.
		Button ("GameRestart", over, Game.GameRestart);
		Button ("GameMenuScreen", over, Game.GameMenuScreen);

		GameObject complete = Screen (StaticScreenName.GameCompleteScreen);
		Game.levelScore = Label ("Score", complete);
		Game.levelHighScore = Label ("HighScore", complete);
		Game.bonusCurrency = Label ("Bonus", complete);
		Game.starone = Make ("Star1", complete);
		Game.startwo = Make ("Star2", complete);
		Game.starthree = Make ("Star3", complete);
		Button ("PlayNextLevel", complete, Game.PlayNextLevel);
		Button ("GameRestart", complete, Game.GameRestart);
		Button ("GameMenuScreen", complete, Game.GameMenuScreen);

		GameObject exit = Screen (StaticScreenName.GameExitScreen);
		Button ("Yes", exit, Game.Yes);
		Button ("No", exit, Game.No);

		GameObject settings = Screen (StaticScreenName.GameSettingScreen);
		// GameSetLan's texts come from several screens: most from settings, Time from the play
		// screen and LevelBack from the level screen's back button.
		GameSetLan setTexts = settings.AddComponent<GameSetLan> ();
		setTexts.Title = Add<Text> ("Title", settings);
		setTexts.GameVolume = Add<Text> ("VolumeText", settings);
		Game.gameVolumeSlider = Add<Slider> ("Volume", settings);
		// The new value is dropped; the Slider and Toggle here fire only when the value actually
		// changes, so setting the same value calls nothing.
		Game.gameVolumeSlider.onValueChanged.AddListener (v => Game.GameVolumeChanged ());
		setTexts.Music = Add<Text> ("MusicText", settings);
		Game.gameMusicToggle = Add<Toggle> ("Music", settings);
		Game.gameMusicToggle.onValueChanged.AddListener (v => Game.GameMusicToggle ());
		Game.gameSoundToggle = Add<Toggle> ("Sound", settings);
		Game.gameSoundToggle.onValueChanged.AddListener (v => Game.GameSoundToggle ());
		setTexts.Controller = Make ("Controller", settings);
		Game.gameControllerSlider = Add<Slider> ("Steering", setTexts.Controller);
		Game.gameControllerSlider.onValueChanged.AddListener (v => Game.GameControllerChanged ());
		setTexts.Controller.SetActive (false);
		setTexts.Language = Add<Text> ("LanguageText", settings);
		LanguageChange language = settings.AddComponent<LanguageChange> ();
		// One Text, the label of the ChangeTemLanguage button, is shared as both setTexts.lan and
		// language._txtBtnLanguage.
		setTexts.lan = language._txtBtnLanguage = Add<Text> ("LanguageName", Button ("ChangeTemLanguage", settings, language.ChangeTemLanguage));
		language.LangiageIcon = Add<Image> ("LanguageIcon", settings);
		setTexts.Back = Add<Text> ("BackText", Button ("BackButton", settings, Game.BackButton));
		setTexts.Time = Add<Text> ("TimeText", play);
		setTexts.LevelBack = Add<Text> ("LevelBackText", levelBack);
		setTexts.GuidePlane = Guide (settings, out setTexts.GuideAni);

		GameObject shop = Screen (StaticScreenName.GameShopScreen);
		GameShopScreenlanguage shopTexts = shop.AddComponent<GameShopScreenlanguage> ();
		Game.Currency = Label ("Currency", shop);
		Game.BusImage = Add<Image> ("BusImage", shop);
		Game.PreviousButton = Button ("PreviousBody", shop, Game.PreviousBody);
		Game.NextButton = Button ("NextBody", shop, Game.NextBody);
		Game.buyScreen = Make ("BuyScreen", shop);
		Game.busCost = Label ("Price", Game.buyScreen);
		shopTexts.Buy = Add<Text> ("BuyText", Button ("BuyBus", Game.buyScreen, Game.BuyBus));
		Game.selectScreen = Make ("SelectScreen", shop);
		Game.Play = Make ("Play", shop);
		Button ("SelectVehicleBody", Game.Play, Game.SelectVehicleBody);
		shopTexts.play = Add<Text> ("PlayText", Button ("PlayGame", Game.Play, Game.PlayGame));
		shopTexts.Back = Add<Text> ("BackText", Button ("BackButton", shop, Game.BackButton));
		shopTexts.Click = Add<Text> ("DailyText", Button ("OnClickDAyItem", shop, shopTexts.OnClickDAyItem));
		shopTexts.Clickdayitem = Make ("DailyItem", shop);
		shopTexts.Clickdayitem.SetActive (false);
		shopTexts.GuidePlane = Guide (shop, out shopTexts.GuideAni);
		// Prices of paints 0 to 2: with 600 coins paint 1 (500) can be bought, leaving 100, and
		// paint 2 (1000) cannot.
		Game.BusValue = new[] { 0, 500, 1000 };
		Game.BusBodyTexture = new Texture[3];
		Game.BusImages = new Sprite[3];
		for (int i = 0; i < 3; i++)
		{
			// Paints and shop pictures are named paint0 to paint2 and bus0 to bus2; Print and the
			// tests tell them apart by these names.
			Game.BusBodyTexture[i] = new Texture { name = "paint" + i };
			Game.BusImages[i] = new Sprite { name = "bus" + i };
		}
		// Print reads mainTexture.name, so it relies on the game setting a paint texture on this
		// material before Print runs.
		Game.VehicleBodyMaterial = new Material ();
		Game.GameScreens = screens.ToArray ();

		// Activating root sends OnEnable to every active behaviour under it at once; the frame
		// after gives each its Start and first Update.
		root.SetActive (true);
		Run (FrameTime);
	}

	public static void Run (float seconds)
	{
		// Rounds to whole frames: 2.5 s gives 125 frames and 64 s gives 3200; a span under half a
		// frame, or a negative one, runs none.
		for (int i = (int) Math.Round (seconds / FrameTime); i > 0; i--)
		{
			Engine.Frame (FrameTime);
		}
	}

	/// <summary>
	/// Acts only on an existing, interactable Button whose object is active along with all its
	/// parents; anything else, such as a locked level button, is ignored without a message.
	/// </summary>
	static void Press (GameObject item)
	{
		Button button = item == null ? null : item.GetComponent<Button> ();
		if (button != null && button.interactable && item.activeInHierarchy)
		{
			// Set before the listeners run, so a listener reading
			// EventSystem.current.currentSelectedGameObject sees the tapped button.
			EventSystem.current.currentSelectedGameObject = item;
			button.onClick.Invoke ();
		}
	}

	// The engine's and the car asset's part of driving: the bus moves unless its handbrake is held.
	static void Drive (Transform place)
	{
		GameObject bus = GameObject.FindWithTag ("Bus");
		// A held handbrake, which the tests see at 1 during the start countdown, leaves the bus
		// where it is.
		if (bus != null && bus.GetComponent<RCC_CarControllerV3> ().handbrakeInput == 0)
		{
			bus.transform.position = place.position;
		}
	}

	/// <summary>
	/// The first word picks a command and the second, if any, is its argument; an unknown first
	/// word is taken as the name of an object to press. A missing number makes float.Parse throw,
	/// which Program catches and prints.
	/// </summary>
	public static void Tap (string line)
	{
		string[] words = line.Trim ().Split (' ');
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "level":
				// Level buttons are direct children of LevelScreenContent named by level, such as
				// "01".
				Transform button = Game.LevelScreenContent.transform.Find (arg);
				Press (button == null ? null : button.gameObject);
				break;
			case "volume":
				Game.gameVolumeSlider.value = float.Parse (arg);
				break;
			case "steering":
				Game.gameControllerSlider.value = float.Parse (arg);
				break;
			case "music":
				Game.gameMusicToggle.isOn = arg == "on";
				break;
			case "sound":
				Game.gameSoundToggle.isOn = arg == "on";
				break;
			// wait runs its own frames and returns, so it skips the extra frame the other commands
			// get.
			case "wait":
				Run (float.Parse (arg));
				return;
			case "park":
				Drive (Game.parkingPrefabs.transform);
				break;
			case "leave":
				// LevelToPlay holds the level's name, such as "01"; the bus goes back to that
				// level's start point, 20 units from the bay, so Parking stops counting it as
				// parked.
				Drive (Game.AllLevels.transform.Find (PlayerPrefs.GetString (StaticKey.LevelToPlay)).Find ("Vehicle Start Point"));
				break;
			default:
				Press (GameObject.Find (words[0]));
				break;
		}
		Run (FrameTime);
	}

	// What the screen shows: the active screen and each active object under it, then the bus and its paint.
	public static void Print ()
	{
		foreach (GameObject screen in screens)
		{
			if (screen.activeSelf)
			{
				Show (screen, "");
			}
		}
		GameObject bus = GameObject.FindWithTag ("Bus");
		if (bus != null)
		{
			Console.WriteLine ("bus handbrake " + bus.GetComponent<RCC_CarControllerV3> ().handbrakeInput);
		}
		Console.WriteLine ("paint " + Game.VehicleBodyMaterial.mainTexture.name);
	}

	/// <summary>
	/// Writes one line per object, indented two spaces per depth: the name, then quoted text if
	/// enabled, a slider's value, on or off for a toggle, a sprite name in brackets and (tap) or
	/// (locked) for a button. A child is shown only if active, which under a shown parent means
	/// active in the hierarchy.
	/// </summary>
	static void Show (GameObject item, string indent)
	{
		string line = indent + item.name;
		Text text = item.GetComponent<Text> ();
		Slider slider = item.GetComponent<Slider> ();
		Toggle toggle = item.GetComponent<Toggle> ();
		Image image = item.GetComponent<Image> ();
		Button button = item.GetComponent<Button> ();
		if (text != null && text.enabled)
		{
			line += " \"" + text.text + "\"";
		}
		if (slider != null)
		{
			line += " " + slider.value;
		}
		if (toggle != null)
		{
			line += toggle.isOn ? " on" : " off";
		}
		if (image != null && image.sprite != null)
		{
			line += " [" + image.sprite.name + "]";
		}
		if (button != null)
		{
			line += button.interactable ? " (tap)" : " (locked)";
		}
		Console.WriteLine (line);
		for (int i = 0; i < item.transform.childCount; i++)
		{
			if (item.transform.GetChild (i).gameObject.activeSelf)
			{
				Show (item.transform.GetChild (i).gameObject, indent + "  ");
			}
		}
	}
}
