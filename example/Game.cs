// The start: does the engine's part and no more. Builds the scenes, makes the SoundManager once,
// opens the main menu, then reads one command a line and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Game
{
	static readonly Dictionary<AudioSource, float> volumes = new Dictionary<AudioSource, float>();

	public static void Main()
	{
		Console.Write(Start("playerprefs.txt"));
		string line;
		while ((line = Console.ReadLine()) != null) Console.Write(Do(line));
		PlayerPrefs.Save();
	}

	/// <summary>Starts the game at the main menu. The saved data is read from and kept in prefsFile; null keeps it in memory.</summary>
	public static string Start(string prefsFile)
	{
		Engine.Reset(prefsFile);
		volumes.Clear();
		Scenes.Register();
		Engine.Load(0);
		Application.LoadLevel(3);
		return Do("wait 0.5");
	}

	/// <summary>
	/// Runs one command, then the frames for half a second (or the seconds of a wait), and returns
	/// the screen.
	/// </summary>
	public static string Do(string command)
	{
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		GameObject round = GameObject.Find("GameManager");
		GameManager game = round == null ? null : round.GetComponent<GameManager>();
		float seconds = 0.5f;
		if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float wait))
			seconds = wait;
		else if ((words[0] == "pickup" || words[0] == "rocket" || words[0] == "die" || words[0] == "set") && game == null)
			return "no round is running\n";
		else if (words[0] == "pickup" || words[0] == "rocket")
		{
			// The player, or a rocket fired before, touches the bomb pickup.
			GameObject pickup = Engine.Objects.FirstOrDefault(g => g.GetComponent<bombCollect>() != null);
			GameObject other = GameObject.FindWithTag(words[0] == "pickup" ? "Player" : "Bullet");
			if (pickup == null || other == null) return "no bomb pickup or no " + (words[0] == "pickup" ? "player" : "rocket") + " in the scene\n";
			Engine.Send(pickup, "OnTriggerEnter2D", other.GetComponent<Collider2D>());
		}
		else if (words[0] == "die")
			game.GameOverMenu();
		else if (words[0] == "set" && words.Length == 3 && typeof(GameManager).GetField(words[1])?.FieldType == typeof(int) && int.TryParse(words[2], out int count))
			typeof(GameManager).GetField(words[1]).SetValue(game, count);
		else if (words.Length == 1 && (words[0] == "Fire1" || words[0] == "Fire2"))
			Input.PressButton(words[0]);
		else if (words.Length == 1 && Enum.TryParse(words[0], out KeyCode key) && Enum.IsDefined(key))
			Input.ReleaseKey(key);
		else if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
			Input.SetAxis(words[0], value);
		else
			return "unknown command: " + command + "\n";
		Engine.Run(seconds);
		return Screen();
	}

	/// <summary>
	/// The scene's name, each active object that shows something, and what the audio sources
	/// played since the last print.
	/// </summary>
	public static string Screen()
	{
		var screen = new StringBuilder("== " + Application.loadedLevelName + " ==\n");
		var sounds = new StringBuilder();
		foreach (GameObject obj in Engine.Objects.Where(g => g.activeInHierarchy))
		{
			TextMesh text = obj.GetComponent<TextMesh>();
			SpriteRenderer sprite = obj.GetComponent<SpriteRenderer>();
			AudioSource audio = obj.GetComponent<AudioSource>();
			bool camera = obj.GetComponent<CameraFollow>() != null;
			string line;
			if (text != null && text.text != "")
				line = obj.name + ": \"" + Regex.Replace(text.text, "<[^>]*>", "") + "\"" + (text.fontStyle == FontStyle.Bold ? " bold " : " ") + text.fontSize;
			else if (sprite != null && sprite.sprite != null)
				line = obj.name + " [" + sprite.sprite.name + "]";
			else if (camera)
				line = obj.name + " view";
			else
			{
				if (audio != null && (audio.played.Count > 0 || !volumes.TryGetValue(audio, out float before) || before != audio.volume))
					sounds.Append("  " + obj.name + " volume " + Number(audio.volume * 100) + " %" + (audio.played.Count > 0 ? " plays " : "") + string.Join(", ", audio.played) + "\n");
				if (audio != null) { volumes[audio] = audio.volume; audio.played.Clear(); }
				continue;
			}
			Transform place = obj.transform;
			if (place.localScale.x != 1) line += " x" + Number(place.localScale.x);
			if (place.position.x != 0 || place.position.y != 0 || camera)
				line += " at (" + Number(place.position.x) + ", " + Number(place.position.y) + ")";
			Rigidbody2D body = obj.GetComponent<Rigidbody2D>();
			if (body != null) line += " moving (" + Number(body.velocity.x) + ", " + Number(body.velocity.y) + ")";
			if (place.rotation.eulerAngles.z != 0) line += " turned " + Number(place.rotation.eulerAngles.z);
			Animator animator = obj.GetComponent<Animator>();
			if (animator != null && animator.GetBool("selected")) line += " selected";
			screen.Append("  " + line + "\n");
		}
		return screen.Append(sounds).ToString();
	}

	static string Number(float value)
	{
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}
}
