// The engine's part, done in code: the scenes that the scripts look up, built with the names,
// tags, parents and components they expect, and the prefabs they instantiate. Art and sound are
// blank placeholders: a sprite or a clip with a name only.
using UnityEngine;

/// <summary>
/// Register must run before Engine.Load, because Load looks up the builder by build index; each
/// builder only creates objects, and Load then calls Awake on the objects created during the build.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.AddScene(0, "Start", BuildStart);
		Engine.AddScene(1, "Loading", BuildLoading);
		Engine.AddScene(3, "MainMenu", BuildMenu);
		// Stage 1 becomes index 4 named Level01 and stage 3 becomes index 6 named Level03; all
		// three levels use the same builder, so they differ only in name and index.
		for (int stage = 1; stage <= 3; stage++) Engine.AddScene(stage + 3, "Level0" + stage, BuildLevel);
	}

	/// <summary>
	/// The GameObject constructor adds the object to the live scene list, so whatever is built here
	/// belongs to the scene being loaded; x and y are local to the parent, or world coordinates
	/// when there is no parent.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0)
	{
		var obj = new GameObject(name) { tag = tag };
		obj.transform.parent = parent == null ? null : parent.transform;
		obj.transform.localPosition = new Vector3(x, y, 0);
		return obj;
	}

	static TextMesh Text(string name, GameObject parent, string text)
	{
		TextMesh mesh = Obj(name, parent).AddComponent<TextMesh>();
		mesh.text = text;
		mesh.fontSize = 100;
		return mesh;
	}

	static GameObject Picture(string name, GameObject parent, string sprite, string tag = "Untagged")
	{
		GameObject obj = Obj(name, parent, tag);
		// With a null sprite the object has a renderer, but Game.Screen skips it until a script
		// assigns a sprite.
		obj.AddComponent<SpriteRenderer>().sprite = sprite == null ? null : new Sprite { name = sprite };
		return obj;
	}

	static GameObject Popup(string name, string text)
	{
		// The popup is built as a root object and then taken out of the scene, so it appears only
		// once a script instantiates it.
		return Engine.MakePrefab(Text(name, null, text).gameObject);
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	// The SoundManager is made once, here, and keeps itself across loads.
	static void BuildStart()
	{
		// SoundManager's Awake reads both audio sources and marks its object's root as kept. Load
		// calls Awake only after this builder returns, so the fields set below are already in
		// place, and the Music and SFX children survive loads with their parent.
		GameObject obj = Obj("SoundManager");
		SoundManager sound = obj.AddComponent<SoundManager>();
		sound.Music_Audio1 = Obj("Music", obj).AddComponent<AudioSource>();
		sound.SFX_Aduio = Obj("SFX", obj).AddComponent<AudioSource>();
		sound.BackgroundMusic = new[] { Clip("track0"), Clip("track1"), Clip("track2"), Clip("track3"), Clip("track4"), Clip("track5") };
		sound.ButtonSFX = Clip("button");
		sound.DpadSFX = Clip("pad");
		sound.CharacterSelectSFX = Clip("characterselect");
		sound.BasookaSFX = Clip("bazooka");
		sound.GameOverSFX = Clip("gameover");
		// ChestEvent indexes this array with its argument, so only 0 and 1 are valid.
		sound.ChestSFX = new[] { Clip("chest0"), Clip("chest1") };
	}

	static void BuildLoading()
	{
		GameObject loading = Obj("Loading");
		loading.AddComponent<Loading>();
		Text("LoadingText", loading, "Loading...");
	}

	static void BuildMenu()
	{
		// The same array of seven heads goes to both HighscoreMenu and MainMenu, with index 0 the
		// empty head.
		var heads = new Sprite[7];
		string[] names = { "empty", "hotbi", "toka", "headrob", "toto", "ratad", "rakot" };
		for (int i = 0; i < heads.Length; i++) heads[i] = new Sprite { name = "head_" + names[i] };

		GameObject title = Obj("TitleMenu");
		Text("StartTextButton", title, "Start Game");
		Text("OptionsTextButton", title, "Options");
		Text("CreditsTextButton", title, "Credits");
		Text("HighscoreTextButton", title, "Highscore");

		GameObject characters = Obj("CharacterSelect");
		for (int i = 1; i <= 6; i++)
		{
			Picture("Player_" + i, characters, "player" + i).AddComponent<Animator>();
			Text("NameText_" + i, characters, i == 1 ? "Hotbi" : "???");
		}
		foreach (string name in new[] { "HealthValue", "ChestValue", "PowerValue", "SlowMoValue", "basicmessagecharacterselectText", "TotalChestsText" })
			Text(name, characters, "");
		Picture("okButtonChar", characters, "ok");

		GameObject stages = Obj("StageSelect");
		for (int i = 1; i <= 3; i++)
		{
			Picture("Stage" + i, stages, "stage" + i);
			Text("RankStage" + i, stages, "");
			Picture("HeadTemplateL" + i, stages, null);
		}
		Text("basicmessagestageselctText", stages, "");
		Picture("okButtonStage", stages, "ok");

		Text("CreditsText", Obj("CreditsMenu"), "Credits");

		GameObject options = Obj("OptionsMenu");
		Text("MusicVolumeText", options, "Music");
		Text("MusicValueText", options, "");
		Text("SFXVolumeText", options, "SFX");
		Text("SFXValueText", options, "");
		Text("ClearDataText", options, "Clear data");
		Text("NoText", options, "No");
		Text("YesText", options, "Yes");
		Picture("okButtonOptions", options, "ok");

		GameObject highscores = Obj("HighscoreMenu");
		highscores.AddComponent<HighscoreMenu>().PlayerHeads = heads;
		// Three stages times four slots give twelve rows, named for example HeadTempOne_1,
		// StageOne_1Rank and StageOne_1Score.
		foreach (string stage in new[] { "One", "Two", "Three" })
			for (int slot = 1; slot <= 4; slot++)
			{
				Picture("HeadTemp" + stage + "_" + slot, highscores, null);
				Text("Stage" + stage + "_" + slot + "Rank", highscores, "");
				Text("Stage" + stage + "_" + slot + "Score", highscores, "");
			}

		// Made after the highscore screen, so that screen has started before the menu hides it.
		Obj("MainMenu").AddComponent<MainMenu>().PlayerHeads = heads;
	}

	static void BuildLevel()
	{
		// The rocket is built and then made a prefab, so none is in the scene until one is
		// instantiated; Game's rocket command looks for the Bullet tag.
		GameObject rocket = Picture("Rocket", null, "rocket", "Bullet");
		rocket.AddComponent<Collider2D>();
		Rigidbody2D rocketBody = rocket.AddComponent<Rigidbody2D>();
		Engine.MakePrefab(rocket);

		// Characters 2, 3 and 6 can slow down, as the menu's stats say.
		var players = new GameObject[6];
		for (int i = 0; i < players.Length; i++)
		{
			GameObject player = Picture("Player" + (i + 1), null, "player" + (i + 1), "Player");
			player.AddComponent<PlayerControl>().playerCanSloMo = i == 1 || i == 2 || i == 5;
			player.AddComponent<LayBombs>();
			player.AddComponent<Collider2D>();
			// The gun is a child half a unit to the right of the player. Cloning a player
			// redirects only references to objects inside the clone, so every gun's rocket stays
			// the prefab's Rigidbody2D.
			Obj("Gun", player, x: 0.5f).AddComponent<Gun>().rocket = rocketBody;
			players[i] = Engine.MakePrefab(player);
		}

		GameObject bomb = Picture("Bomb", null, "bomb");
		bomb.AddComponent<Bomb>().explosion = Engine.MakePrefab(Picture("Explosion", null, "explosion"));
		Engine.MakePrefab(bomb);
		GameObject pickup = Picture("BombPickup", null, "bombpickup");
		pickup.AddComponent<Collider2D>();
		bombCollect collect = pickup.AddComponent<bombCollect>();
		collect.Chest1xUI = Popup("Popup1x", "1x");
		collect.BombPrefab = bomb;
		Engine.MakePrefab(pickup);

		GameManager game = Obj("GameManager").AddComponent<GameManager>();
		game.PlayerPrefabs = players;
		game.ChestPrefab = Engine.MakePrefab(Picture("Chest", null, "chest"));
		// BombPrefab here is the pickup, not the bomb; the bomb prefab is reached through the
		// pickup's bombCollect.
		game.BombPrefab = pickup;
		game.NewCharacterUnlockedUI = Popup("NewCharacterUnlockedUI", "New character unlocked!");
		game.NewStageUnlockedUI = Popup("NewStageUnlockedUI", "New stage unlocked!");

		// Spawners are plain tagged markers whose only data is their position: three chest
		// spawners and two bomb spawners.
		Obj("PlayerSpawner", null, "PlayerSpawner", 0, 1);
		Obj("ChestSpawner", null, "ChestSpawner", -6, 2);
		Obj("ChestSpawner", null, "ChestSpawner", 4, 3);
		Obj("ChestSpawner", null, "ChestSpawner", 8, -1);
		Obj("BombSpawner", null, "BombSpawner", -3, 0);
		Obj("BombSpawner", null, "BombSpawner", 5, 1);

		// Game.Screen prints any object with CameraFollow as a view with its position, even at the
		// origin.
		Obj("mainCamera").AddComponent<CameraFollow>();
		Picture("ui_healthDisplay", null, "health").AddComponent<FollowPlayer>().offset = new Vector3(0, 1.2f, 0);
		FollowPlayer slomo = Picture("ui_slomoDisplay", null, "slomo").AddComponent<FollowPlayer>();
		slomo.offset = new Vector3(0, 1.6f, 0);
		// While disabled, its FollowPlayer gets no Start or Update from the frame loop until
		// something enables it.
		slomo.enabled = false;

		GameObject gui = Obj("IngameGUI");
		foreach (string name in new[] { "TimeText", "KillsText", "ChestText", "BombValueText" }) Text(name, gui, "");
		Obj("Score", gui).AddComponent<Score>();
		Obj("OnGUIUnlocksText", gui, y: 3);

		GameObject pause = Obj("PauseMenu");
		Text("ResumeButton", pause, "Resume");
		Text("RestartButton", pause, "Restart");
		Text("ExitButton", pause, "Exit");

		GameObject over = Obj("GameOver");
		Text("GameOverText", over, "Game Over");
		Picture("nextButtonGameOver", over, "ok");

		GameObject final = Obj("FinalScore");
		final.AddComponent<FinalScoreManager>();
		foreach (string name in new[] { "TimebonusPointsText", "KillsScorePointsText", "ChestsScorePointsText", "ScoreScorePointsText", "TotalScorePointsText", "RankText" })
			Text(name, final, "");
		Picture("nextButtonFinalScore", final, "ok");
	}
}
