// Stand-in for the ad service: prints each ad it is asked to show; a video is always ready and finishes at once.
using System;

public class YunBuAdManager
{
	public static YunBuAdManager Instance = new YunBuAdManager ();

	public void ShowBanner (int position, string place) { Console.WriteLine ("ad: banner " + place); }
	public void HideBanner () { Console.WriteLine ("ad: hide banner"); }
	public void ShowInterstitial (string place) { Console.WriteLine ("ad: interstitial " + place); }
	public bool HaveVideo (string place) { return true; }

	public void PlayYunBuVideo (int id, string place, Action<int> onFinish)
	{
		Console.WriteLine ("ad: video " + place);
		onFinish (1);
	}
}
