using UnityEngine;

public class CurrencyManager
{
	public static CurrencyManager instance = new CurrencyManager ();

	public int GetUserCurrency ()
	{
		return PlayerPrefs.GetInt (StaticKey.UserCurrency, 0);
	}

	public void SubtractInUserCurrency (int amount)
	{
		PlayerPrefs.SetInt (StaticKey.UserCurrency, GetUserCurrency () - amount);
	}

	// A tenth of the score is paid into the player's coins.
	public int CalculateBonusCurrency (int score)
	{
		int bonus = score / 10;
		PlayerPrefs.SetInt (StaticKey.UserCurrency, GetUserCurrency () + bonus);
		return bonus;
	}
}
