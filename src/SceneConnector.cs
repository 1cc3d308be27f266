/// <summary>
/// Carries the menu's choices from one scene to the next: the level the loading scene opens and
/// the chosen character (0-based).
/// </summary>
public class SceneConnector {
	
	public static int levelToLoad;
	public static SceneConnector Instance = new SceneConnector();
	
	public int SelectedPlayer;
}
