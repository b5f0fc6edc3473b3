/*
 * Saves a count under InAddTime in PlayerPrefs, reading 3 when none is saved.
 */
using UnityEngine;

public class SavaDataManger
{
	public static int InAddTime
	{
		get { return PlayerPrefs.GetInt ("InAddTime", 3); }
	}

	public static void SetAddTimeNum (int num)
	{
		PlayerPrefs.SetInt ("InAddTime", num);
	}
}
