using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's game as a player would: commands in, what the screen shows out.</summary>
public static class Play
{
	// From the title into a round on stage one with the first character.
	public static readonly string[] ToStageOne = { "Return", "Return", "wait 1", "Return" };

	/// <summary>A new game at the main menu with nothing saved; returns what the last command printed.</summary>
	public static string Start(params string[] commands)
	{
		string screen = Game.Start(null);
		return commands.Length == 0 ? screen : Run(commands);
	}

	public static string Run(params string[] commands)
	{
		string screen = "";
		foreach (string command in commands) screen = Game.Do(command);
		return screen;
	}

	/// <summary>Straight through the loading scene into a level with a character, as stage select does.</summary>
	public static void Level(int level, int player)
	{
		SceneConnector.Instance.SelectedPlayer = player;
		SceneConnector.levelToLoad = level;
		Application.LoadLevel("Loading");
		Run("wait 0.5");
	}

	public static TextMesh Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>(); }
	public static string Shown(string name) { return Text(name).text; }
	public static bool Bold(string name) { return Text(name).fontStyle == FontStyle.Bold && Text(name).fontSize == 115; }
	public static bool Visible(string name) { return GameObject.Find(name) != null; }
	public static string Sprite(string name) { return GameObject.Find(name).GetComponent<SpriteRenderer>().sprite.name; }
	public static GameManager Round { get { return GameObject.Find("GameManager").GetComponent<GameManager>(); } }
}
