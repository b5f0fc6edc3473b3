/*
 * Saves the day the daily award was last taken as a yyyy-MM-dd string and tells whether that day
 * is today.
 */
using System;
using UnityEngine;

public class PlayerDataManager
{
	public static PlayerDataManager Instance = new PlayerDataManager ();

	public bool IsSameDayAwardDay
	{
		get { return PlayerPrefs.GetString ("AwardDay") == DateTime.Today.ToString ("yyyy-MM-dd"); }
	}

	public void ReflashSignProcess ()
	{
		PlayerPrefs.SetString ("AwardDay", DateTime.Today.ToString ("yyyy-MM-dd"));
	}
}
