/// <summary>
/// PlayerPrefs key names; LevelHighScoer is a prefix joined with a level name, as in
/// LevelHighScoer01, to keep one best score per level.
/// </summary>
public static class StaticKey
{
	public const string BusBodyNumber = "BusBodyNumber";
	public const string LevelToPlay = "LevelToPlay";
	public const string GameVolumeSlider = "GameVolumeSlider";
	public const string GameMusicToggle = "GameMusicToggle";
	public const string GameSoundToggle = "GameSoundToggle";
	public const string SteeringWheel = "SteeringWheel";
	public const string LevelCompleteByUser = "LevelCompleteByUser";
	public const string LevelHighScoer = "LevelHighScoer";
	public const string BusOwnByUser = "BusOwnByUser";
	public const string UserCurrency = "UserCurrency";
}
