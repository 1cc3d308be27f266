/*
 * Drives a round to the final score screen and checks the figures, ranks and saved high scores it
 * produces. Each test starts a fresh game and uses EndRound to set the figures and move past game
 * over. EndRound also pins TimeGame, so the time bonus is exact. The test then skips or waits out
 * the count-up and reads the texts and PlayerPrefs keys, including what the main menu later shows
 * from them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FinalScoreTests
{
	/// <summary>
	/// These are the five figure rows, top to bottom. The last row is the sum of the four above it,
	/// e.g. 130 + 33 + 32 + 500 = 695.
	/// </summary>
	static readonly string[] Lines = { "TimebonusPointsText", "KillsScorePointsText", "ChestsScorePointsText", "ScoreScorePointsText", "TotalScorePointsText" };

	// A round with Headrob on the level that ends with these figures; the final score opens and
	// is given an exact round time before its count-up starts.
	static void EndRound(int level, float time, int kills, int chests, int score)
	{
		Play.Level(level, 2);
		// The 2.5 s wait outlasts the two seconds before game over's next button appears, so
		// JoystickButton0 then opens the final score.
		Play.Run("set KillsInt " + kills, "set ChestInt " + chests, "set ScoreInt " + score, "die", "wait 2.5", "JoystickButton0");
		// TimeGame is set after the screen opens, so the time bonus comes from this exact value
		// and not from the simulated round's length.
		GameObject.Find("FinalScore").GetComponent<FinalScoreManager>().TimeGame = time;
	}

	[Fact]
	public void SkipShowsTheFinalFiguresThenSavesAndTheMenuShowsThem()
	{
		Play.Start();
		EndRound(4, 100, 10, 3, 500);
		Play.Run("wait 0.7");
		// 0.7 s in, the count-up has started on the first row, which is shown in bold.
		Assert.Equal(FontStyle.Bold, Play.Text("TimebonusPointsText").fontStyle);
		Play.Run("JoystickButton0");
		Assert.Equal(new[] { "130", "33", "32", "500", "695" }, Lines.Select(Play.Shown));
		Assert.Equal(FontStyle.Bold, Play.Text("TotalScorePointsText").fontStyle);
		Assert.Equal(FontStyle.Normal, Play.Text("TimebonusPointsText").fontStyle);
		// 695 is below 3000, the lowest total that RankBands expects an E for, so the rank is F.
		Assert.Equal("Rank: <color=red>F</color>", Play.Shown("RankText"));
		Play.Run("wait 0.5");
		Assert.True(Play.Visible("nextButtonFinalScore"));
		// Level 4 is stage one, so every key starts with Stage1. They hold the stage's rank flag,
		// best total and head, then the first top-four slot's total and head.
		Assert.Equal(new[] { 1, 695, 2, 695, 3 }, new[] { "Stage1Rank", "Stage1Totalscore", "Stage1Head", "Stage1TotalscoreHS1", "Stage1HeadHS1" }.Select(k => PlayerPrefs.GetInt(k)));
		Play.Run("JoystickButton0");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Play.Run("UpArrow", "Return");
		Assert.Equal("695", Play.Shown("StageOne_1Score"));
		Assert.Equal("head_headrob", Play.Sprite("HeadTempOne_1"));
		// This goes back to the title, where DownArrow wraps to Start, then through character
		// select; the stage screen appears one second after choosing.
		Play.Run("Backspace", "DownArrow", "Return", "Return", "wait 1");
		Assert.Equal("Rank: <color=red>F</color>", Play.Shown("RankStage1"));
		Assert.Equal("head_headrob", Play.Sprite("HeadTemplateL1"));
	}

	[Fact]
	public void FullCountUpReachesTheSameTotalAsTheSkip()
	{
		Play.Start();
		EndRound(4, 100, 10, 3, 500);
		// 2.3 s in, the count-up has moved on from the time bonus to the kills row.
		Play.Run("wait 2.3");
		Assert.Equal(FontStyle.Bold, Play.Text("KillsScorePointsText").fontStyle);
		Assert.Equal(FontStyle.Normal, Play.Text("TimebonusPointsText").fontStyle);
		Play.Run("wait 8");
		Assert.Equal(new[] { "130", "33", "32", "500", "695" }, Lines.Select(Play.Shown));
		Assert.Equal("Rank: <color=red>F</color>", Play.Shown("RankText"));
		Assert.Equal(695, PlayerPrefs.GetInt("Stage1TotalscoreHS1"));
	}

	[Theory]
	[InlineData(2999, "F")]
	[InlineData(3000, "E")]
	[InlineData(5000, "D")]
	[InlineData(8000, "C")]
	[InlineData(10000, "B")]
	[InlineData(14000, "A")]
	[InlineData(15000, "A+")]
	[InlineData(19999, "A++")]
	[InlineData(20000, "A++")]
	public void RankBands(int total, string rank)
	{
		Play.Start();
		// Time, kills and chests are zero, so the score argument stands for the total the rank is
		// judged on.
		EndRound(6, 0, 0, 0, total);
		Play.Run("wait 0.7", "JoystickButton0");
		Assert.Equal("Rank: <color=red>" + rank + "</color>", Play.Shown("RankText"));
	}

	[Theory]
	[InlineData(500)]
	[InlineData(350)]
	[InlineData(300)]
	[InlineData(250)]
	[InlineData(150)]
	[InlineData(50)]
	public void TotalGoesIntoTheStagesTopFourAtItsPlaceAndTheBestOnlyWhenHigher(int total)
	{
		Play.Start();
		// The saved slots run 400, 300, 200, 100 from slot 1 down, with their rank texts and heads
		// numbered by slot.
		var rows = Enumerable.Range(1, 4).Select(slot => (500 - 100 * slot, "Rank: " + slot, slot)).ToList();
		foreach (var (score, text, slot) in rows)
		{
			PlayerPrefs.SetInt("Stage2TotalscoreHS" + slot, score);
			PlayerPrefs.SetString("Stage2RankTextHS" + slot, text);
			PlayerPrefs.SetInt("Stage2HeadHS" + slot, slot);
		}
		PlayerPrefs.SetInt("Stage2Totalscore", 400);
		EndRound(5, 0, 0, 0, total);
		Play.Run("wait 0.7", "JoystickButton0", "wait 0.5");
		// The new total goes in at the first slot whose total is not above it. For example, 350
		// lands at index 1 after 400 and pushes 100 out of the four. 300 goes ahead of the equal
		// old 300. 50 finds no slot (-1) and changes nothing.
		int place = rows.FindIndex(row => row.Item1 <= total);
		if (place >= 0) rows.Insert(place, (total, "Rank: <color=red>F</color>", 3));
		Assert.Equal(rows.Take(4), Enumerable.Range(1, 4).Select(slot => (PlayerPrefs.GetInt("Stage2TotalscoreHS" + slot), PlayerPrefs.GetString("Stage2RankTextHS" + slot), PlayerPrefs.GetInt("Stage2HeadHS" + slot))));
		// The stage's best total of 400 is replaced only by a higher total; 500 replaces it, while
		// 350 leaves it at 400.
		Assert.Equal(total > 400 ? total : 400, PlayerPrefs.GetInt("Stage2Totalscore"));
		Assert.Equal(0, PlayerPrefs.GetInt("Stage1TotalscoreHS1"));
	}
}
