/// <summary>
/// Two top-level states, one for the game and one for the menus.
/// </summary>
public enum StateEnum
{
	GameState,
	MenuState,
}
