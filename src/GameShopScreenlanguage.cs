/*
 * Localizes the shop buttons whenever the panel is enabled, and shows the guide overlay while the
 * "Guide" key is 0. In Start, once the guide is done and IsSameDayAwardDay is false, it refreshes
 * sign-in progress and opens the daily item panel, which OnClickDAyItem can also open later.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameShopScreenlanguage : MonoBehaviour {
	public Text Buy;
	public Text play;
	public Text Back;
	public Text Click;
	public GameObject Clickdayitem;
	public GameObject GuidePlane;
	public Animator GuideAni;
// Use this for initialization
void Start () {
		if (PlayerDataManager.Instance.IsSameDayAwardDay==false)
		{
			if (PlayerPrefs.GetInt ("Guide") == 1)
			{
				PlayerDataManager.Instance.ReflashSignProcess ();
				Clickdayitem.SetActive (true);
			}
		}
}
	void OnEnable(){
		Click.text=LanguageManager.Instance.GetValue(1026001);
		Buy.text=LanguageManager.Instance.GetValue(1000026);
		play.text=LanguageManager.Instance.GetValue(1000027);
		Back.text=LanguageManager.Instance.GetValue(1000023);

		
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
// Update is called once per frame
void Update () {

}
	public void OnClickDAyItem(){
		Clickdayitem.SetActive (true);
	}
}
