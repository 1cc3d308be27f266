/*
 * Plays rounds inside levels and checks what the player sees: the loading scene, spawns, pause,
 * slow motion, unlocks, bombs, the gun, objects that follow the player, and game over. Most tests
 * enter a level directly through Play.Level. They then move simulated time with wait and act with
 * input commands or set commands that write the round's counters. Objects are found by name or
 * tag, and Engine.Objects is counted when more than one copy may exist.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
	static GameObject Player { get { return GameObject.FindWithTag("Player"); } }
	static Vector3 At(string name) { return GameObject.Find(name).transform.position; }
	/// <summary>
	/// Counts every object with the name, not just the first one found by GameObject.Find.
	/// </summary>
	static int Count(string name) { return Engine.Objects.Count(g => g.name == name); }

	static bool OnASpawner(string tag, Vector3 place)
	{
		// Only x and y are compared, and they must be equal exactly, so a spawned object matches a
		// spawner whatever its z.
		return GameObject.FindGameObjectsWithTag(tag).Any(s => s.transform.position.x == place.x && s.transform.position.y == place.y);
	}

	[Theory]
	[InlineData(3, "MainMenu", "track0")]
	[InlineData(4, "Level01", "track3")]
	[InlineData(5, "Level02", "track4")]
	[InlineData(6, "Level03", "track5")]
	public void LoadingPlaysTheLevelsTrackAndLoadsIt(int level, string scene, string track)
	{
		Play.Start();
		SceneConnector.levelToLoad = level;
		Application.LoadLevel("Loading");
		// A tenth of a second in the loading scene is enough for its track to start and the level
		// to load.
		Assert.Contains("plays " + track, Play.Run("wait 0.1"));
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void RoundStartsWithTheCharacterAtTheSpawnerThenChestAndBombPickupAppear()
	{
		Play.Start(Play.ToStageOne);
		Vector3 spawn = GameObject.FindWithTag("PlayerSpawner").transform.position;
		Assert.Equal("Player1(Clone)", Player.name);
		// The character is placed at the spawner's x and y with z set to 0.
		Assert.Equal(new Vector3(spawn.x, spawn.y, 0), Player.transform.position);
		Assert.Equal(spawn.y, At("mainCamera").y);
		Assert.Equal(spawn.y + 1.2f, At("ui_healthDisplay").y);
		// The slow-motion display does not follow this character.
		Assert.False(GameObject.Find("ui_slomoDisplay").GetComponent<FollowPlayer>().enabled);
		Assert.Equal(new[] { "Kills: 0", "Chests: 0", "0 x" }, new[] { "KillsText", "ChestText", "BombValueText" }.Select(Play.Shown));
		Play.Run("wait 1");
		Assert.Equal("Time: 1", Play.Shown("TimeText"));
		// No chest has appeared at one second, but one has by two seconds.
		Assert.Null(GameObject.Find("Chest(Clone)"));
		Play.Run("wait 1");
		Assert.True(OnASpawner("ChestSpawner", At("Chest(Clone)")));
		Play.Run("wait 7.5");
		// The bomb pickup is absent at 9.5 s and present by 19.5 s, while the chest count is still
		// one.
		Assert.Null(GameObject.Find("BombPickup(Clone)"));
		Play.Run("wait 10");
		Assert.True(OnASpawner("BombSpawner", At("BombPickup(Clone)")));
		Assert.Equal(1, Count("Chest(Clone)"));
	}

	[Fact]
	public void PauseFreezesTheRoundAndItsMenuResumesRestartsOrExits()
	{
		Play.Start(Play.ToStageOne);
		Play.Run("P");
		Assert.True(Play.Bold("ResumeButton"));
		// Pausing sets the time scale to 0, so the two-second wait below leaves the round time
		// unchanged.
		Assert.Equal(0, Time.timeScale);
		string time = Play.Shown("TimeText");
		Assert.Contains("plays pad", Play.Run("DownArrow"));
		Assert.True(Play.Bold("RestartButton"));
		Play.Run("wait 2");
		Assert.Equal(time, Play.Shown("TimeText"));
		// The pause menu has three buttons, so two steps down from Restart wrap back to Resume.
		Play.Run("DownArrow", "DownArrow");
		Assert.True(Play.Bold("ResumeButton"));
		Play.Run("JoystickButton0");
		Assert.False(Play.Visible("ResumeButton"));
		Assert.Equal(1, Time.timeScale);
		// Restart reloads the same level with the round time back at zero.
		Play.Run("wait 2", "P", "DownArrow", "JoystickButton0");
		Assert.Equal("Level01", Application.loadedLevelName);
		Assert.Equal("Time: 0", Play.Shown("TimeText"));
		Play.Run("P", "UpArrow");
		Assert.True(Play.Bold("ExitButton"));
		Play.Run("JoystickButton0");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Exit leaves the time scale at 1, so the menu does not stay frozen.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ResumeKeepsSlowMotionAtHalfSpeed()
	{
		Play.Start();
		Play.Level(4, 1);
		// Fire2 starts slow motion at half speed, and resuming from pause keeps 0.5 rather than
		// setting it back to 1.
		Play.Run("Fire2");
		Assert.Equal(0.5f, Time.timeScale);
		Play.Run("P", "JoystickButton0");
		Assert.Equal(0.5f, Time.timeScale);
	}

	[Fact]
	public void UnlocksFireOnceAtTheirThresholds()
	{
		Play.Start();
		Play.Level(4, 0);
		// These values are one below each threshold, so nothing is unlocked yet.
		Play.Run("set ChestInt 19", "set TotalChestsInt 999", "set ChestNoMonsterEscape 19", "set KillsInt 99");
		Assert.Equal(0, Count("NewCharacterUnlockedUI(Clone)") + Count("NewStageUnlockedUI(Clone)"));
		// At the thresholds, the second, fourth and fifth characters and stage two unlock. Three
		// character notices appear, and the stage notice sits at OnGUIUnlocksText. 200 kills on
		// stage one does not unlock stage three.
		Play.Run("set ChestInt 20", "set TotalChestsInt 1000", "set ChestNoMonsterEscape 20", "set KillsInt 200", "wait 1");
		Assert.Equal(new[] { 1, 0, 1, 1, 0, 1, 0 }, new[] { "Player2", "Player3", "Player4", "Player5", "Player6", "Stage2", "Stage3" }.Select(k => PlayerPrefs.GetInt(k + "UnlockedKey")));
		Assert.Equal(3, Count("NewCharacterUnlockedUI(Clone)"));
		Assert.Equal(At("OnGUIUnlocksText"), At("NewStageUnlockedUI(Clone)"));
		// At 40, the third and sixth characters unlock too. Earlier unlocks do not fire again, so
		// the counts reach five character notices and one stage notice.
		Play.Run("set ChestInt 40", "set ChestNoMonsterEscape 40", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("Player3UnlockedKey"));
		Assert.Equal(1, PlayerPrefs.GetInt("Player6UnlockedKey"));
		Assert.Equal(5, Count("NewCharacterUnlockedUI(Clone)"));
		Assert.Equal(1, Count("NewStageUnlockedUI(Clone)"));
	}

	[Fact]
	public void StageThreeUnlocksOnStageTwoOnlyAndSavedUnlocksDoNotFireAgain()
	{
		Play.Start();
		PlayerPrefs.SetInt("Player2UnlockedKey", 1);
		// Level 5 is stage two. With the second character already saved as unlocked, reaching 20
		// chests shows no notice.
		Play.Level(5, 0);
		Play.Run("set KillsInt 199", "set ChestInt 20");
		Assert.Equal(0, PlayerPrefs.GetInt("Stage3UnlockedKey"));
		// Stage three unlocks at 200 kills on stage two, not at 199. Stage two's own unlock stays
		// at 0 here.
		Play.Run("set KillsInt 200");
		Assert.Equal(1, PlayerPrefs.GetInt("Stage3UnlockedKey"));
		Assert.Equal(0, PlayerPrefs.GetInt("Stage2UnlockedKey"));
		Assert.Equal(1, Count("NewStageUnlockedUI(Clone)"));
		Assert.Equal(0, Count("NewCharacterUnlockedUI(Clone)"));
	}

	[Fact]
	public void BombPickupAddsABombAndARocketSetsItOff()
	{
		Play.Start();
		Play.Level(4, 0);
		// After 19.5 s the first bomb pickup has spawned.
		Play.Run("wait 19.5");
		Vector3 place = At("BombPickup(Clone)");
		Assert.Contains("plays chest1", Play.Run("pickup"));
		Assert.Equal("1 x", Play.Shown("BombValueText"));
		Assert.Equal(1, Player.GetComponent<LayBombs>().bombCount);
		// The popup appears 1.5 above where the pickup was.
		Assert.Equal(new Vector3(place.x, place.y + 1.5f, place.z), At("Popup1x(Clone)"));
		Assert.Null(GameObject.Find("BombPickup(Clone)"));
		// Calls the round's bomb update directly; with one bomb held, the display reads 0 x
		// afterwards.
		Play.Round.UpdateBombs(1);
		Assert.Equal("0 x", Play.Shown("BombValueText"));
		Play.Run("wait 19.5", "Fire1");
		place = At("BombPickup(Clone)");
		// The rocket hits the pickup, and the explosion appears at the pickup's x and y with z 0.
		Play.Run("rocket");
		Assert.Null(GameObject.Find("BombPickup(Clone)"));
		Assert.Null(GameObject.Find("Bomb(Clone)"));
		Assert.Equal(new Vector3(place.x, place.y, 0), At("Explosion(Clone)"));
		Assert.Equal(0, Play.Round.BombSpwanCount);
	}

	[Fact]
	public void GunFiresTheWayThePlayerFacesOnlyWhileTheRoundRuns()
	{
		Play.Start();
		Play.Level(4, 0);
		Assert.Contains("plays bazooka", Play.Run("Fire1"));
		Transform rocket = GameObject.Find("Rocket(Clone)").transform;
		// Facing right, the rocket moves at (20, 0) unrotated; facing left, it moves at (-20, 0)
		// turned 180 degrees about z.
		Assert.Equal(new Vector2(20, 0), rocket.GetComponent<Rigidbody2D>().velocity);
		Assert.Equal(0, rocket.rotation.eulerAngles.z);
		Play.Run("Horizontal -1", "Horizontal 0", "Fire1");
		// The first rocket may still exist, so the newest is the last one with the name.
		rocket = Engine.Objects.Last(g => g.name == "Rocket(Clone)").transform;
		Assert.Equal(new Vector2(-20, 0), rocket.GetComponent<Rigidbody2D>().velocity);
		Assert.Equal(180, rocket.rotation.eulerAngles.z);
		// Fire1 is pressed while paused and again after dying; neither adds a rocket, so the count
		// stays at two.
		Play.Run("P", "Fire1", "JoystickButton0", "die", "Fire1");
		Assert.Equal(2, Count("Rocket(Clone)"));
	}

	[Fact]
	public void DisplaysAndCameraFollowThePlayerAsItMoves()
	{
		Play.Start();
		Play.Level(4, 1);
		Play.Run("Horizontal 1");
		Vector3 player = Player.transform.position;
		Assert.True(player.x > 1);
		// The health display follows 1.2 above the player and the slow-motion display 1.6 above,
		// while the camera matches the player's x.
		Assert.Equal(player + new Vector3(0, 1.2f, 0), At("ui_healthDisplay"));
		Assert.Equal(player + new Vector3(0, 1.6f, 0), At("ui_slomoDisplay"));
		Assert.Equal(player.x, At("mainCamera").x);
	}

	[Fact]
	public void GameOverShowsItsScreenThenTheFinalScoreWithTheRoundsFigures()
	{
		Play.Start();
		PlayerPrefs.SetInt("TotalChestsKey", 5);
		Play.Level(4, 1);
		Play.Run("Fire2", "set KillsInt 7", "set ChestInt 2", "set ScoreInt 300", "set TotalChestsInt 7");
		// Dying ends slow motion, setting the time scale back to 1.
		Assert.Contains("plays gameover", Play.Run("die"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(Play.Visible("GameOverText"));
		Assert.False(Play.Visible("nextButtonGameOver"));
		// Before the next button appears, JoystickButton0 does nothing and the saved total of
		// chests is still 5.
		Play.Run("JoystickButton0");
		Assert.False(Play.Visible("TotalScorePointsText"));
		Assert.Equal(5, PlayerPrefs.GetInt("TotalChestsKey"));
		Play.Run("wait 2");
		Assert.True(Play.Visible("nextButtonGameOver"));
		// By the time the next button shows, the round's chest total of 7 has been saved.
		Assert.Equal(7, PlayerPrefs.GetInt("TotalChestsKey"));
		// The final score plays track2 and replaces the game over and round texts.
		Assert.Contains("plays track2", Play.Run("JoystickButton0"));
		Assert.True(Play.Visible("TotalScorePointsText"));
		Assert.False(Play.Visible("GameOverText"));
		Assert.False(Play.Visible("TimeText"));
		FinalScoreManager final = GameObject.Find("FinalScore").GetComponent<FinalScoreManager>();
		Assert.Equal(new[] { 7f, 2f, 300f }, new[] { final.Kills, final.Chests, final.Scores });
		// The round's time carries over as well, and is above one second here.
		Assert.True(final.TimeGame > 1);
	}
}
