/*
 * Shows a highscore board of three stages with four slots each, where every slot is a head sprite,
 * a rank text and a score text. Awake finds the thirty-six scene objects by name and caches their
 * renderer or text components. Start then fills every slot with placeholder values. The public
 * ScoreUpdate, called from elsewhere, overwrites the slots with values read from PlayerPrefs. It
 * needs the components cached by Awake and a PlayerHeads array long enough for every stored head
 * index.
 */
using UnityEngine;

/// <summary>
/// PlayerHeads is set in the Inspector. Element 0 is the placeholder head used by Start. Each value
/// stored under a StageNHeadHSn key is used directly as an index into it, so the array must be
/// longer than the largest stored value.
/// </summary>
public class HighscoreMenu : MonoBehaviour {
	
	//The texture is repeated for all of the highscore menu billboards
	public Sprite[] PlayerHeads;
	
	//Setting up all the variables needed for all four different highscore buttons 
	//in Stage 1
	SpriteRenderer HeadTempOne_1;
	/// <summary>
	/// The suffix 1 to 4 is the slot number. It ties each head renderer to the Rank and Score text
	/// with the same suffix and to the PlayerPrefs keys ending in HS1 to HS4.
	/// </summary>
	SpriteRenderer HeadTempOne_2;
	SpriteRenderer HeadTempOne_3;
	SpriteRenderer HeadTempOne_4;
	
	/// <summary>
	/// Rank texts for stage one, filled from the Stage1RankTextHSn strings.
	/// </summary>
	TextMesh StageOne_1Rank;
	TextMesh StageOne_2Rank;
	TextMesh StageOne_3Rank;
	TextMesh StageOne_4Rank;
	
	/// <summary>
	/// Score texts for stage one, filled from the Stage1TotalscoreHSn integers.
	/// </summary>
	TextMesh StageOne_1Score;
	TextMesh StageOne_2Score;
	TextMesh StageOne_3Score;
	TextMesh StageOne_4Score;
	
	//Setting up all the variables needed for all four different highscore buttons 
	//in the second stage
	SpriteRenderer HeadTempTwo_1;
	/// <summary>
	/// Stage two repeats the stage one layout with Two in every object name and Stage2 in every
	/// key.
	/// </summary>
	SpriteRenderer HeadTempTwo_2;
	SpriteRenderer HeadTempTwo_3;
	SpriteRenderer HeadTempTwo_4;
	
	TextMesh StageTwo_1Rank;
	TextMesh StageTwo_2Rank;
	TextMesh StageTwo_3Rank;
	TextMesh StageTwo_4Rank;
	
	TextMesh StageTwo_1Score;
	TextMesh StageTwo_2Score;
	TextMesh StageTwo_3Score;
	TextMesh StageTwo_4Score;
	
	//Setting up all the variables needed for all four different highscore buttons 
	//in the third stage
	SpriteRenderer HeadTempThree_1;
	/// <summary>
	/// Stage three repeats the same layout with Three in the names and Stage3 in the keys.
	/// </summary>
	SpriteRenderer HeadTempThree_2;
	SpriteRenderer HeadTempThree_3;
	SpriteRenderer HeadTempThree_4;
	
	TextMesh StageThree_1Rank;
	TextMesh StageThree_2Rank;
	TextMesh StageThree_3Rank;
	TextMesh StageThree_4Rank;
	
	TextMesh StageThree_1Score;
	TextMesh StageThree_2Score;
	TextMesh StageThree_3Score;
	TextMesh StageThree_4Score;
	
	
	
	/// <summary>
	/// GameObject.Find returns null when no active object has the given name, and calling
	/// GetComponent on that null throws. So every one of these objects must exist and be active
	/// when this runs. Awake runs before Start, which lets Start use the cached fields.
	/// </summary>
	void Awake()
	{
		//Actually "connects" all the variables with the in-game materials
		
		HeadTempOne_1 = GameObject.Find("HeadTempOne_1").GetComponent<SpriteRenderer>();
		HeadTempOne_2 = GameObject.Find("HeadTempOne_2").GetComponent<SpriteRenderer>();
		HeadTempOne_3 = GameObject.Find("HeadTempOne_3").GetComponent<SpriteRenderer>();
		HeadTempOne_4 = GameObject.Find("HeadTempOne_4").GetComponent<SpriteRenderer>();
			
		StageOne_1Rank = GameObject.Find("StageOne_1Rank").GetComponent<TextMesh>();
		StageOne_2Rank = GameObject.Find("StageOne_2Rank").GetComponent<TextMesh>();
		StageOne_3Rank = GameObject.Find("StageOne_3Rank").GetComponent<TextMesh>();
		StageOne_4Rank = GameObject.Find("StageOne_4Rank").GetComponent<TextMesh>();
	
		StageOne_1Score = GameObject.Find("StageOne_1Score").GetComponent<TextMesh>();
		StageOne_2Score = GameObject.Find("StageOne_2Score").GetComponent<TextMesh>();
		StageOne_3Score = GameObject.Find("StageOne_3Score").GetComponent<TextMesh>();
		StageOne_4Score = GameObject.Find("StageOne_4Score").GetComponent<TextMesh>();
		
		HeadTempTwo_1 = GameObject.Find("HeadTempTwo_1").GetComponent<SpriteRenderer>();
		HeadTempTwo_2 = GameObject.Find("HeadTempTwo_2").GetComponent<SpriteRenderer>();
		HeadTempTwo_3 = GameObject.Find("HeadTempTwo_3").GetComponent<SpriteRenderer>();
		HeadTempTwo_4 = GameObject.Find("HeadTempTwo_4").GetComponent<SpriteRenderer>();
			
		StageTwo_1Rank = GameObject.Find("StageTwo_1Rank").GetComponent<TextMesh>();
		StageTwo_2Rank = GameObject.Find("StageTwo_2Rank").GetComponent<TextMesh>();
		StageTwo_3Rank = GameObject.Find("StageTwo_3Rank").GetComponent<TextMesh>();
		StageTwo_4Rank = GameObject.Find("StageTwo_4Rank").GetComponent<TextMesh>();
	
		StageTwo_1Score = GameObject.Find("StageTwo_1Score").GetComponent<TextMesh>();
		StageTwo_2Score = GameObject.Find("StageTwo_2Score").GetComponent<TextMesh>();
		StageTwo_3Score = GameObject.Find("StageTwo_3Score").GetComponent<TextMesh>();
		StageTwo_4Score = GameObject.Find("StageTwo_4Score").GetComponent<TextMesh>();
		
		HeadTempThree_1 = GameObject.Find("HeadTempThree_1").GetComponent<SpriteRenderer>();
		HeadTempThree_2 = GameObject.Find("HeadTempThree_2").GetComponent<SpriteRenderer>();
		HeadTempThree_3 = GameObject.Find("HeadTempThree_3").GetComponent<SpriteRenderer>();
		HeadTempThree_4 = GameObject.Find("HeadTempThree_4").GetComponent<SpriteRenderer>();
			
		StageThree_1Rank = GameObject.Find("StageThree_1Rank").GetComponent<TextMesh>();
		StageThree_2Rank = GameObject.Find("StageThree_2Rank").GetComponent<TextMesh>();
		StageThree_3Rank = GameObject.Find("StageThree_3Rank").GetComponent<TextMesh>();
		StageThree_4Rank = GameObject.Find("StageThree_4Rank").GetComponent<TextMesh>();
	
		StageThree_1Score = GameObject.Find("StageThree_1Score").GetComponent<TextMesh>();
		StageThree_2Score = GameObject.Find("StageThree_2Score").GetComponent<TextMesh>();
		StageThree_3Score = GameObject.Find("StageThree_3Score").GetComponent<TextMesh>();
		StageThree_4Score = GameObject.Find("StageThree_4Score").GetComponent<TextMesh>();
	}
	
	// Use this for initialization
	void Start () {
		
		//Sets all the sprites and text values to default (none)
		//meaning that they will be shown when no highscores are present
		HeadTempOne_1.sprite = PlayerHeads[0];
		// Start runs after Awake, so these renderers are already cached. If PlayerHeads is empty,
		// the PlayerHeads[0] lookups throw IndexOutOfRangeException.
		HeadTempOne_2.sprite = PlayerHeads[0];
		HeadTempOne_3.sprite = PlayerHeads[0];
		HeadTempOne_4.sprite = PlayerHeads[0];
			
		// Rank texts read none and scores read 0 until ScoreUpdate replaces them.
		StageOne_1Rank.text = "none";
		StageOne_2Rank.text = "none";
		StageOne_3Rank.text = "none";
		StageOne_4Rank.text = "none";
	
		StageOne_1Score.text = "0";
		StageOne_2Score.text = "0";
		StageOne_3Score.text = "0";
		StageOne_4Score.text = "0";
		
		HeadTempTwo_1.sprite = PlayerHeads[0];
		HeadTempTwo_2.sprite = PlayerHeads[0];
		HeadTempTwo_3.sprite = PlayerHeads[0];
		HeadTempTwo_4.sprite = PlayerHeads[0];
			
		StageTwo_1Rank.text = "none";
		StageTwo_2Rank.text = "none";
		StageTwo_3Rank.text = "none";
		StageTwo_4Rank.text = "none";
	
		StageTwo_1Score.text = "0";
		StageTwo_2Score.text = "0";
		StageTwo_3Score.text = "0";
		StageTwo_4Score.text = "0";
		
		HeadTempThree_1.sprite = PlayerHeads[0];
		HeadTempThree_2.sprite = PlayerHeads[0];
		HeadTempThree_3.sprite = PlayerHeads[0];
		HeadTempThree_4.sprite = PlayerHeads[0];
			
		StageThree_1Rank.text = "none";
		StageThree_2Rank.text = "none";
		StageThree_3Rank.text = "none";
		StageThree_4Rank.text = "none";
	
		StageThree_1Score.text = "0";
		StageThree_2Score.text = "0";
		StageThree_3Score.text = "0";
		StageThree_4Score.text = "0";
		
	}
	
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 and GetString returns an empty string for a missing key. So a
	/// slot with nothing saved shows score 0, an empty rank and head sprite 0. If this runs before
	/// this object's Start, Start later resets every slot to the placeholders.
	/// </summary>
	public void ScoreUpdate()
	{
		//Setting all the highscores in stage 1
		StageOne_1Score.text = PlayerPrefs.GetInt("Stage1TotalscoreHS1").ToString();
		// Each score is shown as the plain decimal form of the stored integer, for example 1500
		// becomes "1500".
		StageOne_2Score.text = PlayerPrefs.GetInt("Stage1TotalscoreHS2").ToString();
		StageOne_3Score.text = PlayerPrefs.GetInt("Stage1TotalscoreHS3").ToString();
		StageOne_4Score.text = PlayerPrefs.GetInt("Stage1TotalscoreHS4").ToString();
		
		// A rank string longer than six characters loses its first six characters; a string of ten
		// characters keeps its last four. A string of six or fewer, including an empty one, is
		// shown whole. Each key is read again on every branch rather than held in a local.
		if(PlayerPrefs.GetString("Stage1RankTextHS1").Length > 6){
		StageOne_1Rank.text = PlayerPrefs.GetString("Stage1RankTextHS1").Remove(0,6);
		} else { StageOne_1Rank.text = PlayerPrefs.GetString("Stage1RankTextHS1"); }
		
		if(PlayerPrefs.GetString("Stage1RankTextHS2").Length > 6){
		StageOne_2Rank.text = PlayerPrefs.GetString("Stage1RankTextHS2").Remove(0,6);
		} else { StageOne_2Rank.text = PlayerPrefs.GetString("Stage1RankTextHS2"); }
		
		if(PlayerPrefs.GetString("Stage1RankTextHS3").Length > 6){
		StageOne_3Rank.text = PlayerPrefs.GetString("Stage1RankTextHS3").Remove(0,6);
		} else { StageOne_3Rank.text = PlayerPrefs.GetString("Stage1RankTextHS3"); }
		
		if(PlayerPrefs.GetString("Stage1RankTextHS4").Length > 6){
		StageOne_4Rank.text = PlayerPrefs.GetString("Stage1RankTextHS4").Remove(0,6);
		} else { StageOne_4Rank.text = PlayerPrefs.GetString("Stage1RankTextHS4"); }
		
		// A head index outside 0 to PlayerHeads.Length - 1 throws IndexOutOfRangeException. That
		// stops the method, and every slot after it keeps its earlier values.
		HeadTempOne_1.sprite = PlayerHeads[PlayerPrefs.GetInt("Stage1HeadHS1")];
		HeadTempOne_2.sprite = PlayerHeads[PlayerPrefs.GetInt("Stage1HeadHS2")];
		HeadTempOne_3.sprite = PlayerHeads[PlayerPrefs.GetInt("Stage1HeadHS3")];
		HeadTempOne_4.sprite = PlayerHeads[PlayerPrefs.GetInt("Stage1HeadHS4")];
		
		//Setting all the highscores in stage 2
		StageTwo_1Score.text = PlayerPrefs.GetInt("Stage2TotalscoreHS1").ToString();
		// Stage two reads the same three kinds of values under Stage2 keys.
		StageTwo_2Score.text = PlayerPrefs.GetInt("Stage2TotalscoreHS2").ToString();
		StageTwo_3Score.text = PlayerPrefs.GetInt("Stage2TotalscoreHS3").ToString();
		StageTwo_4Score.text = PlayerPrefs.GetInt("Stage2TotalscoreHS4").ToString();
		
		// Same six-character trim as stage one.
		if(PlayerPrefs.GetString("Stage2RankTextHS1").Length > 6){
		StageTwo_1Rank.text = PlayerPrefs.GetString("Stage2RankTextHS1").Remove(0,6);
		} else { StageTwo_1Rank.text = PlayerPrefs.GetString("Stage2RankTextHS1"); }
		
		if(PlayerPrefs.GetString("Stage2RankTextHS2").Length > 6){
		StageTwo_2Rank.text = PlayerPrefs.GetString("Stage2RankTextHS2").Remove(0,6);
		} else { StageTwo_2Rank.text = PlayerPrefs.GetString("Stage2RankTextHS2"); }
		
		if(PlayerPrefs.GetString("Stage2RankTextHS3").Length > 6){
		StageTwo_3Rank.text = PlayerPrefs.GetString("Stage2RankTextHS3").Remove(0,6);
		} else { StageTwo_3Rank.text = PlayerPrefs.GetString("Stage2RankTextHS3"); }
		
		if(PlayerPrefs.GetString("Stage2RankTextHS4").Length > 6){
		StageTwo_4Rank.text = PlayerPrefs.GetString("Stage2RankTextHS4").Remove(0,6);
		} else { StageTwo_4Rank.text = PlayerPrefs.GetString("Stage2RankTextHS4"); }
		
		// Same bounds rule on the stored head index as stage one.
		HeadTempTwo_1.sprite = PlayerHeads[PlayerPrefs.GetInt("Stage2HeadHS1")];
		HeadTempTwo_2.sprite = PlayerHeads[PlayerPrefs.GetInt("Stage2HeadHS2")];
		HeadTempTwo_3.sprite = PlayerHeads[PlayerPrefs.GetInt("Stage2HeadHS3")];
		HeadTempTwo_4.sprite = PlayerHeads[PlayerPrefs.GetInt("Stage2HeadHS4")];
		
		//Setting all the highscores in stage 3
		StageThree_1Score.text = PlayerPrefs.GetInt("Stage3TotalscoreHS1").ToString();
		// Stage three follows the identical pattern with Stage3 keys.
		StageThree_2Score.text = PlayerPrefs.GetInt("Stage3TotalscoreHS2").ToString();
		StageThree_3Score.text = PlayerPrefs.GetInt("Stage3TotalscoreHS3").ToString();
		StageThree_4Score.text = PlayerPrefs.GetInt("Stage3TotalscoreHS4").ToString();
		
		// Same six-character trim as the other stages.
		if(PlayerPrefs.GetString("Stage3RankTextHS1").Length > 6){
		StageThree_1Rank.text = PlayerPrefs.GetString("Stage3RankTextHS1").Remove(0,6);
		} else { StageThree_1Rank.text = PlayerPrefs.GetString("Stage3RankTextHS1"); }
		
		if(PlayerPrefs.GetString("Stage3RankTextHS2").Length > 6){
		StageThree_2Rank.text = PlayerPrefs.GetString("Stage3RankTextHS2").Remove(0,6);
		} else { StageThree_2Rank.text = PlayerPrefs.GetString("Stage3RankTextHS2"); }
		
		if(PlayerPrefs.GetString("Stage3RankTextHS3").Length > 6){
		StageThree_3Rank.text = PlayerPrefs.GetString("Stage3RankTextHS3").Remove(0,6);
		} else { StageThree_3Rank.text = PlayerPrefs.GetString("Stage3RankTextHS3"); }
		
		if(PlayerPrefs.GetString("Stage3RankTextHS4").Length > 6){
		StageThree_4Rank.text = PlayerPrefs.GetString("Stage3RankTextHS4").Remove(0,6);
		} else { StageThree_4Rank.text = PlayerPrefs.GetString("Stage3RankTextHS4"); }
		
		// A bad index here leaves only the remaining stage three heads unchanged, because all
		// other slots were already written.
		HeadTempThree_1.sprite = PlayerHeads[PlayerPrefs.GetInt("Stage3HeadHS1")];
		HeadTempThree_2.sprite = PlayerHeads[PlayerPrefs.GetInt("Stage3HeadHS2")];
		HeadTempThree_3.sprite = PlayerHeads[PlayerPrefs.GetInt("Stage3HeadHS3")];
		HeadTempThree_4.sprite = PlayerHeads[PlayerPrefs.GetInt("Stage3HeadHS4")];
		
	}
}
