/*
 * Fills the settings and level-screen labels with localized text each time the object is enabled,
 * and again whenever the language manager reports a change. Update shows the guide overlay every
 * frame while the "Guide" key is 0, using unscaled animation so it plays even when time is paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSetLan : MonoBehaviour {

	public Text Title;
	public Text GameVolume;
	public Text Music;
	public Text Language;
	public Text Back;
	public Text lan;
	public Text Time;
	public Text LevelBack;

	public GameObject GuidePlane;
	public Animator GuideAni;
	public GameObject Controller;
// Use this for initialization
void Start () {
	// Subscribing in Start is enough, because Unity runs OnEnable first for the initial fill. The
	// controller object appears only once the guide is done.
	LanguageManager.Instance.OnLanguageTypeChange += Show;
	if (PlayerPrefs.GetInt ("Guide")==1)
	{
		Controller.SetActive (true);
	}
}

void OnEnable() {
Title.text=LanguageManager.Instance.GetValue(1000018);
GameVolume.text=LanguageManager.Instance.GetValue(1000019);
Music.text=LanguageManager.Instance.GetValue(1000020);
Language.text=LanguageManager.Instance.GetValue(1000021);
Back.text=LanguageManager.Instance.GetValue(1000023);
lan.text=LanguageManager.Instance.GetValue(1000022);
Time.text = LanguageManager.Instance.GetValue (1000029);

LevelBack.text=LanguageManager.Instance.GetValue(1000023);
}


// Update is called once per frame
void Update () {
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
	private void Show()
	{
		Title.text=LanguageManager.Instance.GetValue(1000018);
		GameVolume.text=LanguageManager.Instance.GetValue(1000019);
		Music.text=LanguageManager.Instance.GetValue(1000020);
		Language.text=LanguageManager.Instance.GetValue(1000021);

		Back.text=LanguageManager.Instance.GetValue(1000023);
		lan.text=LanguageManager.Instance.GetValue(1000022);
		Time.text = LanguageManager.Instance.GetValue (1000029);
		LevelBack.text=LanguageManager.Instance.GetValue(1000023);
	}

	void OnDestroy()
	{
		// Unsubscribes so the manager no longer calls Show on a destroyed object.
		LanguageManager.Instance.OnLanguageTypeChange -= Show;

	}
}
