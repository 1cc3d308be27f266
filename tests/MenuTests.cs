/*
 * Drives the main menu with key and pad commands and checks which screen shows, which button is
 * highlighted and what is saved. The title, options, credits, highscores, character select and
 * stage select are all reached by moving a cursor and pressing Return. Backspace or
 * JoystickButton1 goes back to the title on the button that was left. Saved builds the saved state
 * a finished round would leave, so the menu can be checked reading it. Play.Bold counts a button
 * as highlighted only when it is bold at size 115; others stay at 100.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// The SoundManager is looked up afresh on each use, since loading a level can replace the
	/// objects.
	/// </summary>
	static SoundManager Sound { get { return GameObject.Find("SoundManager").GetComponent<SoundManager>(); } }

	// Saves what a round would have saved, then opens the menu again so it reads it.
	static void Saved(System.Action save)
	{
		// Game.Start comes first, so the keys written by save go into a new game with nothing else
		// saved.
		Game.Start(null);
		save();
		// Scene index 3 is the main menu, the same index the loading tests map to MainMenu. The
		// half-second wait lets the menu start and read the keys.
		Application.LoadLevel(3);
		Play.Run("wait 0.5");
	}

	[Fact]
	public void TitleOpensOnStartGameAndOpensAndLeavesTheHighlightedScreen()
	{
		// The title starts at the default music volume of 40 % on track0; the default effects
		// volume is 80 %.
		Assert.Contains("Music volume 40 % plays track0", Play.Start());
		Assert.True(Play.Bold("StartTextButton"));
		Assert.Equal(100, Play.Text("OptionsTextButton").fontSize);
		Play.Run("DownArrow");
		Assert.True(Play.Bold("OptionsTextButton"));
		Assert.False(Play.Bold("StartTextButton"));
		// Return on Options opens the options screen and hides the title buttons.
		Assert.Contains("plays button", Play.Run("Return"));
		Assert.True(Play.Visible("MusicVolumeText"));
		Assert.False(Play.Visible("StartTextButton"));
		// JoystickButton1 acts as back and lands on the Options button again.
		Play.Run("JoystickButton1");
		Assert.True(Play.Bold("OptionsTextButton"));
		Assert.False(Play.Visible("MusicVolumeText"));
	}

	[Fact]
	public void TitleCursorWrapsBothWaysAndFollowsThePad()
	{
		// Up from the first button, Start, wraps to the last button, Highscore; down from
		// Highscore wraps back to Start.
		Play.Start("UpArrow");
		Assert.True(Play.Bold("HighscoreTextButton"));
		Play.Run("DownArrow");
		Assert.True(Play.Bold("StartTextButton"));
		// The pad's up axis at -1 steps down the list, like DownArrow.
		Play.Run("dpadUp -1");
		Assert.True(Play.Bold("OptionsTextButton"));
	}

	[Fact]
	public void CharacterSelectShowsTheCharacterAndHandsTheChoiceToTheRound()
	{
		// Return on Start opens character select on the first character, Hotbi.
		Play.Start("Return");
		Assert.Equal("Hotbi", Play.Shown("NameText_1"));
		Assert.Equal(new[] { "100", "1x", "100", "No" }, new[] { "HealthValue", "ChestValue", "PowerValue", "SlowMoValue" }.Select(Play.Shown));
		Assert.True(Play.Visible("okButtonChar"));
		// The selected character is drawn at 2.4 and the others at 2.0.
		Assert.Equal(2.4f, GameObject.Find("Player_1").transform.localScale.x);
		Assert.Equal(2.0f, GameObject.Find("Player_2").transform.localScale.x);
		Assert.True(GameObject.Find("Player_1").GetComponent<Animator>().GetBool("selected"));
		// The unlock key is set after the screen has opened, and the sixth character still shows
		// as unlocked when the cursor lands on it.
		PlayerPrefs.SetInt("Player6UnlockedKey", 1);
		// Left from the first character wraps to the sixth.
		Play.Run("LeftArrow");
		Assert.Equal("Rakot", Play.Shown("NameText_6"));
		Assert.Equal(new[] { "150", "2x", "400", "Yes" }, new[] { "HealthValue", "ChestValue", "PowerValue", "SlowMoValue" }.Select(Play.Shown));
		Assert.Contains("plays characterselect", Play.Run("Return"));
		// Stage select appears only a second after choosing.
		Assert.False(Play.Visible("Stage1"));
		Play.Run("wait 1");
		Assert.True(Play.Visible("Stage1"));
		Play.Run("Return");
		Assert.Equal("Level01", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Player6(Clone)"));
	}

	[Fact]
	public void LockedCharacterAndStageShowTheirMessageAndCannotBeChosen()
	{
		Play.Start("Return", "RightArrow");
		Assert.Equal("???", Play.Shown("NameText_2"));
		Assert.Equal("???", Play.Shown("HealthValue"));
		// A locked character shows ??? for its name and figures, plus a message saying how to
		// unlock it. The ok button is hidden and Return does nothing, so the screen stays.
		Assert.Equal("Locked! Collect 20 chests in one round.", Play.Shown("basicmessagecharacterselectText"));
		Assert.False(Play.Visible("okButtonChar"));
		Assert.DoesNotContain("plays characterselect", Play.Run("Return"));
		Play.Run("wait 1");
		Assert.True(Play.Visible("NameText_2"));
		// This returns to the unlocked first character, opens stage select and steps onto the
		// locked Stage2.
		Play.Run("LeftArrow", "Return", "wait 1", "RightArrow");
		Assert.Equal("Locked! Kill 100 monsters in one round on stage one.", Play.Shown("basicmessagestageselctText"));
		Assert.False(Play.Visible("okButtonStage"));
		Play.Run("Return");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(Play.Visible("Stage2"));
	}

	[Fact]
	public void StageSelectLoadsTheStageAndTheMenuRestoresBothCursors()
	{
		Play.Start();
		PlayerPrefs.SetInt("Player3UnlockedKey", 1);
		PlayerPrefs.SetInt("Stage3UnlockedKey", 1);
		// Two steps right reach the third character, which was unlocked just before.
		Play.Run("Return", "RightArrow", "RightArrow", "Return", "wait 1");
		// The highlighted stage is drawn at 0.35 and the others at 0.3. Left from Stage1 wraps to
		// Stage3, the last of the three.
		Assert.Equal(0.35f, GameObject.Find("Stage1").transform.localScale.x);
		Play.Run("LeftArrow");
		Assert.Equal(0.35f, GameObject.Find("Stage3").transform.localScale.x);
		Assert.Equal(0.3f, GameObject.Find("Stage1").transform.localScale.x);
		// Backspace goes back to character select with the third character still selected.
		Play.Run("Backspace");
		Assert.True(GameObject.Find("Player_3").GetComponent<Animator>().GetBool("selected"));
		Play.Run("Return", "wait 1", "Return");
		// Stage three is level 6.
		Assert.Equal(6, SceneConnector.levelToLoad);
		Assert.Equal("Level03", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Player3(Clone)"));
		// Exit from the pause menu, then the menu opens on the same character and stage.
		Play.Run("P", "UpArrow", "JoystickButton0", "Return");
		Assert.True(GameObject.Find("Player_3").GetComponent<Animator>().GetBool("selected"));
		Play.Run("Return", "wait 1");
		Assert.Equal(0.35f, GameObject.Find("Stage3").transform.localScale.x);
	}

	[Fact]
	public void OptionsChangeTheVolumesAtOnceAndSaveThemOnBack()
	{
		Play.Start("DownArrow", "Return");
		Assert.Equal("40 %", Play.Shown("MusicValueText"));
		Assert.Equal("80 %", Play.Shown("SFXValueText"));
		// Each step changes the shown value by one point and sets the source's volume at the same
		// moment, e.g. 40 % to 41 % gives 0.41.
		Play.Run("RightArrow");
		Assert.Equal("41 %", Play.Shown("MusicValueText"));
		Assert.Equal(0.41f, Sound.Music_Audio1.volume, 3);
		Play.Run("DownArrow", "LeftArrow");
		Assert.Equal("79 %", Play.Shown("SFXValueText"));
		Assert.Equal(0.79f, Sound.SFX_Aduio.volume, 3);
		// Only Backspace writes the volumes to PlayerPrefs.
		Play.Run("Backspace");
		Assert.Equal(0.41f, PlayerPrefs.GetFloat("Music_Volume"), 3);
		Assert.Equal(0.79f, PlayerPrefs.GetFloat("SFX_Volume"), 3);
		// A round and back: the menu shows the saved figures.
		Play.Run("UpArrow", "Return", "Return", "wait 1", "Return", "P", "UpArrow", "JoystickButton0", "DownArrow", "Return");
		Assert.Equal("41 %", Play.Shown("MusicValueText"));
		Assert.Equal("79 %", Play.Shown("SFXValueText"));
	}

	[Fact]
	public void VolumesStopAtOnePercentAndNinetyNine()
	{
		Saved(() => { PlayerPrefs.SetFloat("Music_Volume", 0.01f); PlayerPrefs.SetFloat("SFX_Volume", 0.99f); });
		// The saved 0.01 shows as 1 %, and a step left keeps it there; 0.99 shows as 99 % and a
		// step right keeps it there.
		Play.Run("DownArrow", "Return", "LeftArrow");
		Assert.Equal("1 %", Play.Shown("MusicValueText"));
		Play.Run("DownArrow", "RightArrow");
		Assert.Equal("99 %", Play.Shown("SFXValueText"));
	}

	[Fact]
	public void ClearDataOnYesDeletesEverySavedKeyAndReloadsTheMenu()
	{
		Saved(() =>
		{
			PlayerPrefs.SetInt("Player2UnlockedKey", 1);
			PlayerPrefs.SetInt("Stage1Rank", 1);
			PlayerPrefs.SetString("Stage1RankText", "Rank: B");
			PlayerPrefs.SetFloat("Music_Volume", 0.6f);
		});
		// The third row of options is clear data. Its answer starts on No, with the ok button
		// hidden.
		Play.Run("DownArrow", "Return", "DownArrow", "DownArrow");
		Assert.True(Play.Bold("NoText"));
		Assert.False(Play.Visible("okButtonOptions"));
		// Return on No deletes nothing.
		Play.Run("Return");
		Assert.Equal(1, PlayerPrefs.GetInt("Player2UnlockedKey"));
		Play.Run("RightArrow");
		Assert.True(Play.Bold("YesText"));
		Assert.True(Play.Visible("okButtonOptions"));
		// Return on Yes deletes the keys, sets the volumes back to 0.8 and 0.4, and reopens the
		// title on Start.
		Play.Run("Return");
		Assert.Equal(0, PlayerPrefs.GetInt("Player2UnlockedKey"));
		Assert.Equal(0.8f, Sound.SFX_Aduio.volume);
		Assert.Equal(0.4f, Sound.Music_Audio1.volume);
		Assert.True(Play.Bold("StartTextButton"));
		Play.Run("DownArrow", "Return");
		Assert.Equal("40 %", Play.Shown("MusicValueText"));
		Assert.Equal("80 %", Play.Shown("SFXValueText"));
		// Each screen read afterwards shows its state with nothing saved: the second character
		// locked again and stage one with no rank.
		Play.Run("Backspace", "UpArrow", "Return", "RightArrow");
		Assert.Equal("???", Play.Shown("NameText_2"));
		Play.Run("LeftArrow", "Return", "wait 1");
		Assert.Equal("Rank: none", Play.Shown("RankStage1"));
	}

	[Fact]
	public void CreditsOpenAndBackspaceReturnsToTheTitleOnCredits()
	{
		Play.Start("UpArrow", "UpArrow", "Return");
		Assert.True(Play.Visible("CreditsText"));
		Assert.False(Play.Visible("StartTextButton"));
		Play.Run("Backspace");
		Assert.True(Play.Bold("CreditsTextButton"));
		Assert.False(Play.Visible("CreditsText"));
	}

	[Fact]
	public void MenuShowsSavedRanksHeadsTotalChestsAndUnlockedNames()
	{
		Saved(() =>
		{
			PlayerPrefs.SetInt("Stage2Rank", 1);
			PlayerPrefs.SetString("Stage2RankText", "Rank: <color=red>B</color>");
			PlayerPrefs.SetInt("Stage2Head", 2);
			PlayerPrefs.SetInt("TotalChestsKey", 57);
			PlayerPrefs.SetInt("Player4UnlockedKey", 1);
		});
		Play.Run("Return");
		// A character reads as unlocked by its key: the fourth shows its name while the fifth,
		// with no key, shows ???.
		Assert.Equal("Total Chests: 57", Play.Shown("TotalChestsText"));
		Assert.Equal("Toto", Play.Shown("NameText_4"));
		Assert.Equal("???", Play.Shown("NameText_5"));
		Play.Run("Return", "wait 1");
		// A stage with no saved rank shows Rank: none and an empty head. The second stage shows
		// its saved rank text and the head for value 2.
		Assert.Equal("Rank: none", Play.Shown("RankStage1"));
		Assert.Equal("head_empty", Play.Sprite("HeadTemplateL1"));
		Assert.Equal("Rank: <color=red>B</color>", Play.Shown("RankStage2"));
		Assert.Equal("head_headrob", Play.Sprite("HeadTemplateL2"));
	}

	[Fact]
	public void HighscoresShowTheFourSlotsOfEachStage()
	{
		Saved(() =>
		{
			PlayerPrefs.SetInt("Stage3TotalscoreHS1", 900);
			PlayerPrefs.SetString("Stage3RankTextHS1", "Rank: <color=red>F</color>");
			PlayerPrefs.SetInt("Stage3HeadHS1", 6);
		});
		// The highscore screen switches to track1; going back switches to track0 again.
		Assert.Contains("plays track1", Play.Run("UpArrow", "Return"));
		Assert.Equal("900", Play.Shown("StageThree_1Score"));
		// The slot shows the saved rank text without its leading Rank: .
		Assert.Equal("<color=red>F</color>", Play.Shown("StageThree_1Rank"));
		Assert.Equal("head_rakot", Play.Sprite("HeadTempThree_1"));
		// Slots with nothing saved show 0 and an empty head.
		Assert.Equal("0", Play.Shown("StageThree_2Score"));
		Assert.Equal("head_empty", Play.Sprite("HeadTempThree_2"));
		Assert.Equal("0", Play.Shown("StageOne_4Score"));
		Assert.Contains("plays track0", Play.Run("Backspace"));
		Assert.True(Play.Bold("HighscoreTextButton"));
	}
}
