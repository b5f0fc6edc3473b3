/*
 * Runs the menus, level flow, timers, bus shop and settings of a bus-parking game from one
 * component. Screens are switched by name through ScreenToLoad, which pushes each name on a stack
 * for BackButton and sets Time.timeScale to 1 only for the gameplay screen, so any other screen
 * opened this way pauses play. StartPlay and SettingLevelToPlay show the chosen level, spawn a
 * copy of the vehicle at its start point and arm a countdown. While levelStarted is set, Update
 * runs GameTimer and the parking hold each frame until GameComplete or GameOver ends the level.
 * Progress, high scores, owned bodies and settings are read from and written to PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EazyTools.SoundManager;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{

	/// <summary>
	/// Its VehicleParked flag is polled in Update and cleared in GameComplete; variableResat is
	/// called when a level starts.
	/// </summary>
	public Parking parkingScript;
	public GameObject LevelScreenPanel;
	/// <summary>
	/// Parent of the level buttons. Child i is the button for level i+1, and UnlockLevelInLevelMenu
	/// names it "01", "02" and so on.
	/// </summary>
	public GameObject LevelScreenContent;
	public GameObject Button;
	public int UILevelNo;
	/// <summary>
	/// Two-digit level name such as "03". It matches both a child of AllLevels and a level button
	/// name, is set from the clicked button in StartPlay and is advanced by PlayNextLevel.
	/// </summary>
	string LevelNo;

	public Text levelNoText;
	/// <summary>
	/// Has one child per level, named by two-digit number, each with a LevelSetting and "Vehicle
	/// Start Point" and "Vehicle Parking Point" children. SetLevelStar reads child i as level i+1,
	/// so child order must follow the names.
	/// </summary>
	public GameObject AllLevels;
	/// <summary>
	/// True from SettingLevelToPlay until GameOver or GameComplete, and gates all of Update's level
	/// logic.
	/// </summary>
	bool levelStarted;

	public GameObject Currency;
	
	public GameObject vehicleRefrance;
	GameObject vehicle;
	public GameObject parkingPrefabs;
	public GameObject rccCamera;
	public GameObject scrollbar;
	public GameObject GO_Counter;
	bool countdownRunning;
	/// <summary>
	/// Seconds left in the start countdown, set to 4 for each level.
	/// </summary>
	float count;
	public Text timerText;
	
	/// <summary>
	/// Remaining level time in seconds. It only ticks while runTimeLeft is true, and Resurgence
	/// adds 10 to it.
	/// </summary>
	float timeLeft;
	float timeForLevelComplete;
	/// <summary>
	/// False while the bus is in the parking zone, so the level clock stops during the parking
	/// hold.
	/// </summary>
	bool runTimeLeft;

	public GameObject parkingCounter;
	/// <summary>
	/// Seconds the bus must stay parked, reset to 4 per level. Leaving the zone does not reset it,
	/// so time parked adds up across visits.
	/// </summary>
	float parkingTime;

	/// <summary>
	/// Alert panel that sits at timeLeftAlerHide's pose and slides toward timeLeftAlerShow's height
	/// in the last 20 seconds.
	/// </summary>
	public GameObject timeLeftAler;
	public GameObject timeLeftAlerShow;
	public GameObject timeLeftAlerHide;

	/// <summary>
	/// History of screen names pushed by ScreenToLoad. Only BackButton pops it.
	/// </summary>
	private Stack GameScreenStack = new Stack ();
	/// <summary>
	/// Screen roots, matched by GameObject name against the StaticScreenName values.
	/// </summary>
	public GameObject[] GameScreens;

	public Slider gameVolumeSlider;
	public Toggle gameMusicToggle;
	public Toggle gameSoundToggle;
	public Slider gameControllerSlider;
	
	public Material VehicleBodyMaterial;
	public GameObject NextButton;
	public GameObject PreviousButton;

	/// <summary>
	/// Index of the body shown in the shop, used into BusImages, BusValue and BusBodyTexture.
	/// NextBody is bounded by BusBodyTexture, so the other two arrays need at least that length.
	/// </summary>
	int BusBodyNumber;
	public Image BusImage;

	public Sprite[] BusImages;
	public int[] BusValue;
	public Texture[] BusBodyTexture;
	public GameObject levelScore;
	public GameObject levelHighScore;
	public GameObject bonusCurrency;
	
	public GameObject busCost;
	public GameObject selectScreen;
	public GameObject buyScreen;

	public GameObject OBjBus;
	public GameObject Play;
		Quaternion shopBusRotation;

  public   GameObject GuidePlane;
  public   Animator GuideAni;

	public GameObject AddTimeDIalog;
	/// <summary>
	/// Degrees per frame that Update turns the shop bus about its up axis, so the spin speed
	/// depends on frame rate.
	/// </summary>
	float speed = 0.1f;
	public GameObject starone;
	public GameObject startwo;
	public GameObject starthree;
	/// <summary>
	/// Completed levels and game overs since the last interstitial of that kind; each is reset once
	/// it passes 1.
	/// </summary>
	int levelsCompletedSinceAd = 0;
	int gameOversSinceAd = 0;
	// Use this for initialization
	void Start ()
	{
		// With the guide finished this also requests an interstitial, then destroys any leftover
		// bus.
		GameMenuScreen();
		// The buttons must exist before UnlockLevelInLevelMenu names and enables them.
		CreatLevelInLevelMenu();
		UnlockLevelInLevelMenu();
		// Body 0 is used when nothing has been saved.
		BusBodyNumber=PlayerPrefs.GetInt(StaticKey.BusBodyNumber,0);
		BusBodyUpdate();
		// Applies the saved body's texture to the shared material and writes the index back.
		SelectVehicleBody();
		
		GetUserSettingFromPlayerPrefabs();
		shopBusRotation = OBjBus.transform.rotation;
		starone.gameObject.SetActive (false);
		startwo.gameObject.SetActive (false);
		starthree.gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (levelStarted)
		{
			// While parked, the hold counts down and the level clock stops; otherwise the clock
			// runs and the hold panel hides.
			if (parkingScript.VehicleParked)
			{
				parkingCounterStart ();
			}
			else
			{
				parkingCounterEnd ();
			}

			GameTimer ();
		}


		// This is outside the levelStarted check, so the shop model also spins during play.
		OBjBus.transform.Rotate(Vector3.up * speed);
	}

	public void StartPlay () //entry point for game
	{
		SetLevelStar();
		// Switching to the gameplay screen also sets timeScale back to 1.
		ScreenToLoad (StaticScreenName.GamePlayScreen);
	
		// Only a selected object tagged LevelNo changes the level. After any other selection, such
		// as the restart or next buttons, the stored LevelNo is played.
		if (EventSystem.current.currentSelectedGameObject.tag == "LevelNo")
		{
			LevelNo = EventSystem.current.currentSelectedGameObject.name;
		}

		PlayerPrefs.SetString (StaticKey.LevelToPlay, LevelNo);
		SettingLevelToPlay (LevelNo);

		// HIDE BANNER AD
		YunBuAdManager.Instance.HideBanner ();
	}

	public void SettingLevelToPlay (string lvlNo)
	{
		// Resets per-level state. From the next frame Update runs the countdown phase of
		// GameTimer.
		levelStarted = true;

		GO_Counter.SetActive (true);
		countdownRunning = true;
		// With 4, the first frame shows 4, then 3, 2 and 1 last about a second each. The start
		// text follows until count drops below 0.
		count = 4;
		// The bus must stay parked for about four seconds of scaled time.
		parkingTime = 4;
		levelNoText.text = LanguageManager.Instance.GetValueToFormat (1000028, lvlNo);
		timeLeftAler.transform.position = timeLeftAlerHide.transform.position;
		timeLeftAler.transform.rotation = timeLeftAlerHide.transform.rotation;
		timeLeftAler.transform.localScale = timeLeftAlerHide.transform.localScale;
		// Find needs a child named exactly lvlNo, such as "03". Otherwise reading .gameObject on
		// the null result throws NullReferenceException.
		timeLeft = AllLevels.transform.Find (lvlNo).gameObject.GetComponent<LevelSetting> ().LevelCompleteTime;
		// Read before the clock is written, so the countdown shows this level's time.
		timeForLevelComplete = timeLeft;
		// Example: 125 seconds shows "02:05 ".
		string minutes = Mathf.Floor (timeLeft / 60).ToString ("00");
		string seconds = (Mathf.Floor (timeLeft % 60)).ToString ("00") + " ";
		timerText.text = minutes + ":" + seconds;
		
		// Hides every level so that only the chosen one is active.
		int levelCount = AllLevels.transform.childCount;
		for (int i = 0; i < levelCount; i++)
		{
			AllLevels.transform.GetChild (i).gameObject.SetActive (false);
		}

		AllLevels.transform.Find (lvlNo).gameObject.SetActive (true);

		// The clone is named and, through the template, tagged "Bus". DestroyOldBusObject finds it
		// by that tag.
		vehicle = Instantiate (vehicleRefrance, transform.position, transform.rotation);
		vehicle.name = "Bus"; 
		vehicle.transform.position = AllLevels.transform.Find (lvlNo).gameObject.transform.Find ("Vehicle Start Point").gameObject.transform.position;
		vehicle.transform.rotation = AllLevels.transform.Find (lvlNo).gameObject.transform.Find ("Vehicle Start Point").gameObject.transform.rotation;
		vehicle.transform.localScale = AllLevels.transform.Find (lvlNo).gameObject.transform.Find ("Vehicle Start Point").gameObject.transform.localScale;
		// Both coroutines are started by name. One holds the handbrake while the countdown panel
		// shows, and the other gives the camera its target two seconds in.
		StartCoroutine ("ActiveBusBrake");
		StartCoroutine ("SettingPlayerRefranceInRCC_Camera", vehicle);
		// Moves the parking zone object onto the level's parking point.
		parkingPrefabs.transform.position = AllLevels.transform.Find (lvlNo).gameObject.transform.Find ("Vehicle Parking Point").position;
		parkingPrefabs.transform.rotation = AllLevels.transform.Find (lvlNo).gameObject.transform.Find ("Vehicle Parking Point").rotation;
		parkingPrefabs.transform.localScale = AllLevels.transform.Find (lvlNo).gameObject.transform.Find ("Vehicle Parking Point").localScale;

		parkingScript.variableResat ();
		rccCamera.GetComponent<RCC_Camera> ().GetPlayerCar ();
		rccCamera.GetComponent<RCC_Camera> ().CameraSwitchCountReset ();
		scrollbar.GetComponent<Scrollbar> ().value = 0;
	}

	void GameTimer ()
	{
		// Three phases in order: the start countdown, the timeout check, then the running clock.
		if (countdownRunning)
		{
			if (count > 1)
            {
					GO_Counter.GetComponentInChildren<Text> ().text = Mathf.Floor (count % 60).ToString ("0");
            }
			else
			{
			
					GO_Counter.GetComponentInChildren<Text> ().text = LanguageManager.Instance.GetValue(1000031);
				
				// Below 0 the countdown panel hides and the clock phase begins. The guide overlay
				// shows until OnCloseGuide sets "Guide" to 1, and its animator runs on unscaled
				// time so it still plays when timeScale is 0.
				if (count < 0)
				{
					GO_Counter.SetActive (false);
					countdownRunning = false;
					if (PlayerPrefs.GetInt ("Guide") == 0)
					{
						GuideAni.updateMode = AnimatorUpdateMode.UnscaledTime;
						GuidePlane.SetActive (true);
					}
					else
					{
						GuidePlane.SetActive (false);
					}
				}
			}
			// Uses scaled time, so the countdown freezes while a menu holds timeScale at 0.
			count -= Time.deltaTime;
		}
		else if (timeLeft < 1)
		{
			timerText.text = LanguageManager.Instance.GetValue(1000030);
			if (levelStarted)
			{
				// A revive is offered only when a video is available and the saved InAddTime count
				// is above 0. The dialog pauses the game, and Resurgence or CloseResur decides the
				// outcome.
				if (YunBuAdManager.Instance.HaveVideo ("failed") && SavaDataManger.InAddTime > 0)
				{
					AddTimeDIalog.SetActive (true);
					Time.timeScale = 0;
				}
				else
				{
					GameOver ();
				}
			}
		}
		else
		{
			// The display still refreshes while parked; only the countdown stops.
			if (runTimeLeft)
				{
					timeLeft -= Time.deltaTime;
				}

			string minutes = Mathf.Floor (timeLeft / 60).ToString ("00");
			string seconds = (Mathf.Floor (timeLeft % 60)).ToString ("00") + " ";
			timerText.text = minutes + ":" + seconds;

			// In the last 20 seconds the alert shows the seconds and moves toward the show point's
			// y by at most 7 units a frame, keeping its x and setting z to 0.
			if (timeLeft < 21 && timeLeft >= 0)
			{
				timeLeftAler.GetComponentInChildren<Text> ().text = seconds;
				timeLeftAler.transform.position = Vector3.MoveTowards (timeLeftAler.transform.position,
					new Vector3 (timeLeftAler.transform.position.x, timeLeftAlerShow.transform.position.y,
						0), 7);
			}
		}
	}

	public void Resurgence ()
	{
		// The callback runs once the video ends. It restores time, adds 10 seconds and uses up one
		// revive. Example: 0.6 left becomes 10.6, so the timeout branch no longer applies.
		YunBuAdManager.Instance.PlayYunBuVideo (1, "failed", (int onFinish) =>
		{ 
			Time.timeScale = 1;
			timeLeft = timeLeft + 10;
			AddTimeDIalog.SetActive (false);
			SavaDataManger.SetAddTimeNum (SavaDataManger.InAddTime - 1);
		});
	}
	public void CloseResur ()
	{
		AddTimeDIalog.SetActive (false);
		GameOver ();
	}

	void parkingCounterStart () //As soon vehiclestand vehcile parking counter only start when player stand in parking zone 
	{
		runTimeLeft = false;
		parkingCounter.SetActive (true);

		// Example: starting at 4, the panel shows 03, 02, 01, 00 over about four seconds parked,
		// then "OK" completes the level.
		parkingTime -= Time.deltaTime;
		if (parkingTime <0)
		{
			parkingCounter.GetComponentInChildren<Text>().text= "OK";
			// GameComplete clears levelStarted, so completion fires only once per level.
			if (levelStarted)
			{
			
				GameComplete ();
				
			}
		}
		else
		{
			parkingCounter.GetComponentInChildren<Text>().text=Mathf.Floor (parkingTime % 60).ToString ("00") ;
		}
	}

	void parkingCounterEnd ()
	{
		runTimeLeft = true;
		parkingCounter.SetActive (false);		
	}
	
	public void PlayGame ()
	{	
		ScreenToLoad (StaticScreenName.GameLevelScreen);
		// The banner appears only after the guide is done.
		if (PlayerPrefs.GetInt ("Guide") == 1)
		{
			YunBuAdManager.Instance.ShowBanner (48, "level");
		}
	}

	public void GameMenuScreen ()
	{
		if (PlayerPrefs.GetInt ("Guide") == 1)
		{
			YunBuAdManager.Instance.ShowInterstitial ("main");
		}

		ScreenToLoad (StaticScreenName.GameMenuScreen);
		DestroyOldBusObject ();
	}
	
	public void GameSettingScreen ()
	{
		ScreenToLoad (StaticScreenName.GameSettingScreen);
	}
	
	public void GameShopScreen ()
	{
		if (PlayerPrefs.GetInt ("Guide") == 1)
		{
			YunBuAdManager.Instance.ShowBanner (48, "splash");
		}
		
		// The currency label is refreshed each time the shop opens.
		Currency.GetComponent<Text> ().text = LanguageManager.Instance.GetValueToFormat(1000024,(CurrencyManager.instance.GetUserCurrency ().ToString()));
		CheckBusOwnByUser (BusBodyNumber);
		ChangeBusImage (BusBodyNumber);
		DisableNextPreviousButton ();
		ScreenToLoad (StaticScreenName.GameShopScreen);
		BusBodyUpdate();

	
	}

	public void MoreGames ()
	{
	}

	public void RateUs ()
	{
	}

	public void FriendGames ()
	{
	}

	public void GameVolumeChanged ()
	{
		// Applied at once and saved, and read back by GetUserSettingFromPlayerPrefabs.
		EazyTools.SoundManager.SoundManager.globalVolume = gameVolumeSlider.value;
		PlayerPrefs.SetFloat (StaticKey.GameVolumeSlider, gameVolumeSlider.value);
	}
	public void GameMusicToggle ()
	{
		// The toggle maps to music volume 1 or 0 and is saved as 1 or 0.
		if (gameMusicToggle.isOn)
		{
			EazyTools.SoundManager.SoundManager.globalMusicVolume = 1;
			PlayerPrefs.SetInt (StaticKey.GameMusicToggle, 1);
		}
		else
		{
			EazyTools.SoundManager.SoundManager.globalMusicVolume = 0;
			PlayerPrefs.SetInt (StaticKey.GameMusicToggle, 0);
		}
	}
	public void GameSoundToggle ()
	{
		if (gameSoundToggle.isOn)
		{
			EazyTools.SoundManager.SoundManager.globalSoundsVolume = 1;
			PlayerPrefs.SetInt (StaticKey.GameSoundToggle, 1);
		}
		else
		{
			EazyTools.SoundManager.SoundManager.globalSoundsVolume = 0;
			PlayerPrefs.SetInt (StaticKey.GameSoundToggle, 0);
		}
	}

	public void GameControllerChanged ()
	{
		// Any nonzero slider value turns the steering wheel on. The saved int is the slider value
		// rounded to the nearest whole number.
		RCC_Settings.instance.useSteeringWheelForSteering = Convert.ToBoolean (gameControllerSlider.value);
		PlayerPrefs.SetInt (StaticKey.SteeringWheel, Convert.ToInt32 (gameControllerSlider.value));
	}

	public void GamePause ()
	{
		// The ad is requested before the pause screen sets timeScale to 0.
		YunBuAdManager.Instance.ShowInterstitial ("pause");
		ScreenToLoad (StaticScreenName.GamePauseScreen);
		
	}
	
	public void GameRestart ()
	{
		// The counter resets only after passing 1, so the interstitial shows on the restart after
		// every second game over.
		if (gameOversSinceAd > 1)
		{
			YunBuAdManager.Instance.ShowInterstitial ("home");
			gameOversSinceAd = 0;
		}

		// The old bus is removed before StartPlay spawns a new one.
		DestroyOldBusObject ();
		StartPlay ();
	}

	public void GameResume ()
	{
		ScreenToLoad (StaticScreenName.GamePlayScreen);
	}

	public void GameOver ()
	{
		gameOversSinceAd++;
		// Stops Update's level logic before the game-over screen pauses time.
		levelStarted = false;
		ScreenToLoad (StaticScreenName.GameOverScreen);
		
		YunBuAdManager.Instance.ShowInterstitial ("failed");
		YunBuAdManager.Instance.ShowBanner (48, "failed");
		
		DestroyOldBusObject ();
	}

	public void GameComplete ()
	{
		levelsCompletedSinceAd++;
		levelStarted = false;
		// Clears the parked flag and hides the hold panel, so the next level starts unparked.
		parkingScript.VehicleParked = false;
		parkingCounter.SetActive (false);
		// Progress is saved before scoring, so the unlock and star refresh see this level as done.
		LevelCompleteByUser ();
		// The score is derived from the seconds left on the clock.
		int score = ScoreManager.instance.CalculateScore (timeLeft);
		
		// The stored high score changes only when beaten.
		if (score > ScoreManager.instance.GetLevelHighScore (LevelNo))
		{
			ScoreManager.instance.SetLevelHighScore (LevelNo, score);
		}
		// Stars come from the stored progress and high scores once this run's result is saved.
		SetLevelStar();
		
		levelScore.GetComponent<Text> ().text = Convert.ToString (score);
		levelHighScore.GetComponent<Text> ().text = Convert.ToString (ScoreManager.instance.GetLevelHighScore (LevelNo));
		
		bonusCurrency.GetComponent<Text> ().text = Convert.ToString (CurrencyManager.instance.CalculateBonusCurrency (score));
		ScreenToLoad (StaticScreenName.GameCompleteScreen);
		
		YunBuAdManager.Instance.ShowInterstitial ("success");
		YunBuAdManager.Instance.ShowBanner (48, "success");
		
		DestroyOldBusObject ();
	}

	//button Event
	public void PlayNextLevel ()
	{
		// Example: "09" becomes "10". On the last level LevelNo is unchanged, so StartPlay replays
		// it.
		bool nextLevelExistOrNot = CheckNextLevelExistOrNot (LevelNo);
		if (nextLevelExistOrNot)
		{
			int intLevelNo = Convert.ToInt32 (LevelNo);
			intLevelNo++;
			LevelNo = intLevelNo.ToString ("00");
		}

		// As in GameRestart, the interstitial shows after every second completed level.
		if (levelsCompletedSinceAd > 1)
		{
			YunBuAdManager.Instance.ShowInterstitial ("level");
			levelsCompletedSinceAd = 0;
		}

		
		StartPlay ();
	}
	
	public void ExitGame ()
	{
		ScreenToLoad(StaticScreenName.GameExitScreen);
		
		
	}
	
	public void Yes()
	{
		Application.Quit();
	}
	
	public void No()
	{
		GameMenuScreen();
	}

	//Peform appropriate action if latest screen is over or quit
	public void BackButton ()
	{
		// Pops the current screen and the one before it, which ScreenToLoad pushes again. Needs at
		// least two entries on the stack; Pop on an empty Stack throws InvalidOperationException.
		GameScreenStack.Pop ();
		ScreenToLoad (GameScreenStack.Pop ().ToString ());
	}

	void ScreenToLoad (string screen)
	{
		// Every call pushes, including BackButton's re-push of the previous screen.
		GameScreenStack.Push (screen);
		foreach (GameObject screenName in GameScreens)
		{
			// Matching is by exact name; a name with no matching entry leaves all screens hidden.
			if (screenName.name != screen)
			{
				screenName.SetActive (false);
			}
			else
			{
				screenName.SetActive (true);
			}
		}

		//Making Game pause during other game screen being active
		if (screen == StaticScreenName.GamePlayScreen)
		{
			Time.timeScale = 1;
		}
		else
		{
			Time.timeScale = 0;
		}
	}

	IEnumerator SettingPlayerRefranceInRCC_Camera (GameObject v)
	{
		// WaitForSeconds uses scaled time, so these two seconds do not pass while timeScale is 0.
		yield return new WaitForSeconds (2);
		GameObject.Find ("RCCCamera").gameObject.GetComponent<RCC_Camera> ().playerCar = v.transform;
	}

	public void LevelCompleteByUser ()
	{
		// Progress holds the highest completed level number. It only changes when a later level
		// exists, so finishing the last level stores nothing.
		bool nextLevelExistOrNot = CheckNextLevelExistOrNot (LevelNo);
		
		if (nextLevelExistOrNot)
		{
			int existLevelCompleteByUserNumber = PlayerPrefs.GetInt (StaticKey.LevelCompleteByUser, 1);
			
			// Example: finishing "03" with 2 stored saves 3 and unlocks buttons 01 to 04. With
			// nothing saved this reads 1.
			if(existLevelCompleteByUserNumber <= Convert.ToInt32(LevelNo))
			{
				PlayerPrefs.SetInt(StaticKey.LevelCompleteByUser, Convert.ToInt32(LevelNo));	
				UnlockLevelInLevelMenu();
			}
			
		}
	}

	bool CheckNextLevelExistOrNot (string lvlNo)
	{
		// Works on the LevelNo field: it is set to the next number for the lookup and put back on
		// both paths. Example: "07" becomes "08", is found, and returns to "07" with true.
		int intLevelNo = Convert.ToInt32 (LevelNo);
		intLevelNo++;
		LevelNo = intLevelNo.ToString ("00");
		try
		{
			// Find returns null for a missing child, and reading .gameObject on it throws the
			// exception caught below.
			GameObject Lvl = AllLevels.transform.Find (LevelNo).gameObject;
			intLevelNo--;
			LevelNo = intLevelNo.ToString ("00");
			return true;
		}
		catch (NullReferenceException)
		{
			intLevelNo--;
			LevelNo = intLevelNo.ToString ("00");
			return false;
		}
	}

	void CreatLevelInLevelMenu ()
	{
		for (int i = 0; i < UILevelNo; i++)
		{
			GameObject btn = Instantiate (Button);
			btn.transform.SetParent (LevelScreenContent.transform, false);
			// Each button calls StartPlay, which reads the level from the clicked button's name.
			btn.GetComponent<Button> ().onClick.AddListener (() => StartPlay ());
		}
	}

	void UnlockLevelInLevelMenu ()
	{
		// First locks every button, names it "01", "02" and so on, and hides its label.
		int count = LevelScreenContent.transform.childCount;
		for (int i = 0; i < count; i++)
		{
			LevelScreenContent.transform.GetChild (i).gameObject.transform.GetComponent<Button> ().name = (i + 1)
				.ToString ("00");
			LevelScreenContent.transform.GetChild (i).gameObject.transform.GetComponent<Button> ().interactable = false;
			LevelScreenContent.transform.GetChild (i).gameObject.GetComponentInChildren<Text> ().text =
				(i + 1).ToString ("00");
			LevelScreenContent.transform.GetChild (i).gameObject.GetComponentInChildren<Text> ().enabled = false;
		}

		// Unlocks the first progress + 1 buttons, so progress 3 opens 01 to 04. GetChild needs
		// that many buttons. LevelCompleteByUser keeps progress below the number of levels, so
		// this holds when UILevelNo covers every level.
		for (int i = 0; i < PlayerPrefs.GetInt (StaticKey.LevelCompleteByUser,0) + 1; i++)
		{
			LevelScreenContent.transform.GetChild (i).gameObject.transform
				.GetComponent<Button> ().interactable = true;
			LevelScreenContent.transform.GetChild (i).gameObject.GetComponentInChildren<Text> ()
				.enabled = true;
		}

		SetLevelStar();
	}


	void SetLevelStar()
	{
		starone.gameObject.SetActive (false);
		startwo.gameObject.SetActive (false);
		starthree.gameObject.SetActive (false);
		// Only completed levels, 1 through the stored progress, get stars.
		for (int i = 0; i < PlayerPrefs.GetInt (StaticKey.LevelCompleteByUser,0); i++)
		{
			var star = LevelScreenContent.transform.GetChild (i).gameObject.transform.Find ("Star").gameObject;
			// Thresholds come from the level time. Example: 90 seconds gives 30, so 3000 and 6000.
			// A high score up to 3000 lights the first star child, up to 6000 the second, and
			// above that the third.
			var starNum1 = Convert.ToInt32(AllLevels.transform.GetChild (i).gameObject.GetComponent<LevelSetting>().LevelCompleteTime / 3) * 100;
			var starNum2 = Convert.ToInt32(AllLevels.transform.GetChild (i).gameObject.GetComponent<LevelSetting>().LevelCompleteTime / 3) *200;
			
			// Key is LevelHighScoer plus the two-digit level. A missing score reads 0, which falls
			// in the one-star range.
			var Score =PlayerPrefs.GetInt(StaticKey.LevelHighScoer+(i+1).ToString("00"),0);
			// The result panel shows the stars of the level being played.
			bool current = (i + 1).ToString ("00") == LevelNo;
			
			if (Score >= 0 && Score <= starNum1)
			{
				star.transform.GetChild (0).gameObject.SetActive (true);
				// All three result stars were hidden at the top, so the OR lights them only for
				// the level equal to LevelNo.
				starone.gameObject.SetActive (starone.activeSelf || current);
			}
			if (Score > starNum1 && Score <= starNum2)
			{
				star.transform.GetChild (1).gameObject.SetActive (true);
				starone.gameObject.SetActive (starone.activeSelf || current);
				startwo.gameObject.SetActive (startwo.activeSelf || current);
			}
			if (Score > starNum2)
			{
				star.transform.GetChild (2).gameObject.SetActive (true);
				starone.gameObject.SetActive (starone.activeSelf || current);
				startwo.gameObject.SetActive (startwo.activeSelf || current);
				starthree.gameObject.SetActive (starthree.activeSelf || current);
			}
		}
	}
	public void BusBodyUpdate()
	{
		ChangeBusImage (BusBodyNumber);
		DisableNextPreviousButton ();
	}

	public void SelectVehicleBody()
	{
		// This is the only place the index is saved, so browsing without selecting is not kept.
		VehicleBodyMaterial.mainTexture = BusBodyTexture[BusBodyNumber];
		
		PlayerPrefs.SetInt (StaticKey.BusBodyNumber,BusBodyNumber);
	}
	
	public void PreviousBody ()
	{
		// Clamped at 0 here and at the last texture in NextBody. DisableNextPreviousButton also
		// hides the buttons at each end.
		if (BusBodyNumber > 0)
		{
			BusBodyNumber--;
		}



		CheckBusOwnByUser (BusBodyNumber);
		ChangeBusImage (BusBodyNumber);
		DisableNextPreviousButton ();
	}

	public void NextBody ()
	{
		if (BusBodyNumber < BusBodyTexture.Length - 1)
		{
			BusBodyNumber++;
		}

		CheckBusOwnByUser (BusBodyNumber);
		ChangeBusImage (BusBodyNumber);
		DisableNextPreviousButton ();
	}
	
	void ChangeBusImage (int bNumber)
	{

		BusImage.GetComponent<Image> ().sprite = BusImages[bNumber];
		// Also sets the shared material, so browsing previews a body on it even before it is
		// bought.
		VehicleBodyMaterial.mainTexture = BusBodyTexture[BusBodyNumber];
	}

	void DisableNextPreviousButton ()
	{
		if (BusBodyNumber == 0)
		{
			PreviousButton.SetActive (false);
		}
		else
		{
			PreviousButton.SetActive (true);
		}

		if (BusBodyNumber == BusBodyTexture.Length - 1)
		{
			NextButton.SetActive (false);
		}
		else
		{
			NextButton.SetActive (true);
		}
		
	}
	void GetUserSettingFromPlayerPrefabs ()
	{
		// Defaults when nothing is saved: volume 1, music and sounds on, steering wheel off.
		gameVolumeSlider.value = PlayerPrefs.GetFloat (StaticKey.GameVolumeSlider, 1);

		gameMusicToggle.isOn = Convert.ToBoolean (PlayerPrefs.GetInt (StaticKey.GameMusicToggle, 1));
		
		gameSoundToggle.isOn = Convert.ToBoolean (PlayerPrefs.GetInt (StaticKey.GameSoundToggle, 1));
		gameControllerSlider.value = PlayerPrefs.GetInt (StaticKey.SteeringWheel, 0);

		// Only the overall volume is applied here; music and sound volumes are set by their toggle
		// handlers.
		EazyTools.SoundManager.SoundManager.globalVolume = gameVolumeSlider.value;
	}

	void CheckBusOwnByUser (int busBodyNo)
	{
		bool BusBodyOwnByUser = false;

		// Body 0 is always owned. Others are owned when the key BusOwnByUser plus the index holds
		// a nonzero value; a missing key reads 0.
		if (busBodyNo == 0)
		{
			BusBodyOwnByUser = true;

		}
		else
		{
			BusBodyOwnByUser = Convert.ToBoolean (PlayerPrefs.GetInt (StaticKey.BusOwnByUser + busBodyNo));
		}


		// Owned bodies show Play; others show the buy panel.
		if (BusBodyOwnByUser)
		{
			selectScreen.SetActive (false);
			buyScreen.SetActive (false);
			Play.SetActive (true);
		}
		else
		{
			selectScreen.SetActive (false);
			buyScreen.SetActive (true);
			Play.SetActive (false);
		}

		// The price label is set whether or not the body is owned.
		busCost.GetComponent<Text> ().text = LanguageManager.Instance.GetValueToFormat(1000025,BusValue [busBodyNo].ToString ());
	}

	public void BuyBus ()
	{
		// Compares the price with the currency stored in PlayerPrefs, then marks the body owned
		// and subtracts the price. With too little currency nothing changes.
		if (BusValue[BusBodyNumber] <= PlayerPrefs.GetInt (StaticKey.UserCurrency, 0))
		{
			PlayerPrefs.SetInt (StaticKey.BusOwnByUser + BusBodyNumber, 1);
			CurrencyManager.instance.SubtractInUserCurrency (BusValue[BusBodyNumber]);
			Currency.GetComponent<Text> ().text = LanguageManager.Instance.GetValueToFormat(1000024, CurrencyManager.instance.GetUserCurrency ().ToString ());
			CheckBusOwnByUser (BusBodyNumber);
		}
		else
		{
		}
	}

	public void OnCloseGuide ()
	{
		// "Guide" set to 1 marks the guide done, which the ad and guide checks read. Save writes
		// it to disk at once.
		PlayerPrefs.SetInt ("Guide", 1);
		PlayerPrefs.Save ();
		GuidePlane.SetActive (false);
	}
	public void DeleteAllGameProgress () //Done for testing
	{
		// Removes every PlayerPrefs key, including settings, progress, the guide flag and owned
		// bodies.
		PlayerPrefs.DeleteAll ();
	}

	IEnumerator ActiveBusBrake ()
	{
		// Each frame the countdown panel is active, the handbrake is set on the spawned bus. The
		// loop ends once GameTimer hides the panel.
		while (GO_Counter.activeSelf)
		{
			vehicle.GetComponent<RCC_CarControllerV3> ().handbrakeInput = 1;
			yield return null;
		}

	}

	void DestroyOldBusObject()
	{
		// Destroys one active object tagged Bus, if there is one.
		Destroy(GameObject.FindWithTag("Bus"));
	}
}
