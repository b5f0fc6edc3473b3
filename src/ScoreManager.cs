using UnityEngine;

public class ScoreManager
{
	public static ScoreManager instance = new ScoreManager ();

	// 100 points a second left; SetLevelStar's star limits use the same scale.
	public int CalculateScore (float timeLeft)
	{
		return (int) (timeLeft * 100);
	}

	public int GetLevelHighScore (string levelNo)
	{
		return PlayerPrefs.GetInt (StaticKey.LevelHighScoer + levelNo, 0);
	}

	public void SetLevelHighScore (string levelNo, int score)
	{
		PlayerPrefs.SetInt (StaticKey.LevelHighScoer + levelNo, score);
	}
}
