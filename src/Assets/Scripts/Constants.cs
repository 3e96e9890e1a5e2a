/// <summary>
/// Holds the game's name, bundle identifier and more-games address as compile-time strings.
/// </summary>
public static class Constants {

	public const string GAME_NAME = "Ice Candy Maker";
	public const string GAME_BUNDLE_ID = "example.icecandymaker";
	public const string MORE_GAMES_URL = "market://developer?id=example.icecandymaker.games";
}
