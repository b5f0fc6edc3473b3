/// <summary>
/// Scene names each screen object with one of these and the tests compare the active screen's name
/// to them, so each value must match its screen's object name.
/// </summary>
public static class StaticScreenName
{
	public const string GameMenuScreen = "GameMenuScreen";
	public const string GameLevelScreen = "GameLevelScreen";
	public const string GamePlayScreen = "GamePlayScreen";
	public const string GamePauseScreen = "GamePauseScreen";
	public const string GameOverScreen = "GameOverScreen";
	public const string GameCompleteScreen = "GameCompleteScreen";
	public const string GameSettingScreen = "GameSettingScreen";
	public const string GameShopScreen = "GameShopScreen";
	public const string GameExitScreen = "GameExitScreen";
}
