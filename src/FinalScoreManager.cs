/*
 * Runs the end-of-stage score tally. After StartScoreEvent, four bonus rows count up one after
 * another, then the total, then a rank is shown, and finally the stage's best result and its
 * four-slot highscore table are saved in PlayerPrefs. The stages are chained through Invoke and
 * string-started coroutines, and each coroutine schedules the next event only while isStopped is
 * false. The coroutines change only the integer fields, and Update copies those integers into the
 * TextMesh labels every frame. Releasing joystick button 0 during the count jumps to the final
 * numbers and the rank, and once results are saved the same button leaves the scene.
 */
using UnityEngine;
using System.Collections;

public class FinalScoreManager : MonoBehaviour
{

	GameObject FinalScoreOkButton;

	GameManager GameMgr;

	TextMesh TimebonusPointsText;
	/// <summary>
	/// Displayed value of each row: the coroutines step it toward its target and Update prints it.
	/// </summary>
	int TimeBonusInt;
	TextMesh KillsScorePointsText;
	int KillScoreInt;
	TextMesh ChestsScorePointsText;
	int ChestScoreInt;
	TextMesh ScoreScorePointsText;
	int ScoreScoresInt;

	TextMesh TotalScorePointsText;
	int TotalScoreInt;
	TextMesh RankText;

	/// <summary>
	/// Raw inputs set from outside. Each is read when its own row starts counting or when the count
	/// is skipped, not when StartScoreEvent is called.
	/// </summary>
	public float TimeGame;   // Timebonus
	public float Kills; //Killsbonus
	public float Chests; //Chestbonus
	public float Scores; //Scorebonus
	/// <summary>
	/// Written only by TotalScoreEvent; a skip sets TotalScoreInt but leaves this field unchanged.
	/// </summary>
	public int Totalscores; //Totalscore

	/// <summary>
	/// Becomes true when the first row starts, and only then does a button release count as a skip.
	/// The normal chain never sets it back to false, so a release after the count has finished also
	/// goes through the skip block.
	/// </summary>
	bool isCounting = false;
	/// <summary>
	/// Set by a skip and never cleared; every coroutine checks it before scheduling the next event,
	/// which ends the chain.
	/// </summary>
	bool isStopped = false;
	/// <summary>
	/// Set at the end of ShowNextButton; from then on a button release in Update leaves the scene.
	/// </summary>
	bool ScoreIsFinished = false;
	/// <summary>
	/// Keeps one run from entering the highscore table twice, since ShowNextButton can run more
	/// than once.
	/// </summary>
	bool HighscoreIsSet = false;

	int newTimeScore;
	/// <summary>
	/// Seconds each count lasts and also the pause before the next event, so the whole sequence
	/// takes about 1 + 10 × 0.75 + 0.5 = 9 seconds.
	/// </summary>
	float duration = 0.75f;


	void Awake ()
	{

		// Each named object must exist and be active when Awake runs, otherwise Find returns null
		// and GetComponent throws.
		TimebonusPointsText = GameObject.Find ("TimebonusPointsText").GetComponent<TextMesh> ();
		KillsScorePointsText = GameObject.Find ("KillsScorePointsText").GetComponent<TextMesh> ();
		ChestsScorePointsText = GameObject.Find ("ChestsScorePointsText").GetComponent<TextMesh> ();
		ScoreScorePointsText = GameObject.Find ("ScoreScorePointsText").GetComponent<TextMesh> ();
		TotalScorePointsText = GameObject.Find ("TotalScorePointsText").GetComponent<TextMesh> ();
		RankText = GameObject.Find ("RankText").GetComponent<TextMesh> ();

		// Found here while still active and hidden in Start, because GameObject.Find does not
		// return inactive objects.
		FinalScoreOkButton = GameObject.Find ("nextButtonFinalScore");

		// Supplies SelectedPlayer, which ShowNextButton saves with the result.
		GameMgr = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	
	}
	
	void Start ()
	{

		// Stays hidden until ShowNextButton, half a second after the rank appears.
		FinalScoreOkButton.SetActive (false);

		// The rank label stays blank until RankCalculator fills it.
		RankText.text = string.Empty;

		// Writes the starting zeros so the labels read 0 from the first frame.
		TimebonusPointsText.text = TimeBonusInt.ToString ();
		KillsScorePointsText.text = KillScoreInt.ToString ();
		ChestsScorePointsText.text = ChestScoreInt.ToString ();
		ScoreScorePointsText.text = ScoreScoresInt.ToString ();
		TotalScorePointsText.text = TotalScoreInt.ToString ();
	
	}
	
	void Update ()
	{

		// Skip: GetKeyUp fires once per release. StopAllCoroutines ends the running count, but it
		// does not cancel pending Invoke calls, so an event that is already scheduled still runs
		// later and isStopped keeps it from chaining further.
		if (Input.GetKeyUp (KeyCode.JoystickButton0) && isCounting) {
			isStopped = true;
			isCounting = false;
			StopAllCoroutines ();
			// Recomputes every target from the raw inputs exactly as the events do. For example,
			// TimeGame 100, Kills 10, Chests 5 and Scores 2000 give 130 + 33 + 54 + 2000 = 2217.
			TimeBonusInt = (Mathf.RoundToInt (TimeGame * 1.3f));
			KillScoreInt = (Mathf.RoundToInt (Kills * 3.3f));
			ChestScoreInt = (Mathf.RoundToInt (Chests * 10.8f));
			ScoreScoresInt = Mathf.RoundToInt (Scores);
			TotalScoreInt = TimeBonusInt + KillScoreInt + ChestScoreInt + ScoreScoresInt;
			// Leaves only the total row bold, the same final look that the isStopped blocks in the
			// events restore.
			TimebonusPointsText.fontStyle = FontStyle.Normal;
			KillsScorePointsText.fontStyle = FontStyle.Normal;
			ChestsScorePointsText.fontStyle = FontStyle.Normal;
			ScoreScorePointsText.fontStyle = FontStyle.Normal;
			TotalScorePointsText.fontStyle = FontStyle.Bold;


			// Shows the rank at once instead of after the usual 0.75-second wait.
			RankCalculator ();
		}


		// Copying every frame is how each coroutine's intermediate numbers reach the screen.
		TimebonusPointsText.text = TimeBonusInt.ToString ();
		KillsScorePointsText.text = KillScoreInt.ToString ();
		ChestsScorePointsText.text = ChestScoreInt.ToString ();
		ScoreScorePointsText.text = ScoreScoresInt.ToString ();
		TotalScorePointsText.text = TotalScoreInt.ToString ();

		// A release here first passes through the skip block above, because isCounting is still
		// true. It then stores 3 in SceneConnector.levelToLoad and loads the scene named Loading.
		if (ScoreIsFinished && Input.GetKeyUp (KeyCode.JoystickButton0)) {
			SceneConnector.levelToLoad = 3;
			Application.LoadLevel ("Loading");
		}
	}


	/// <summary>
	/// Entry point of the tally; the first row starts counting one second later.
	/// </summary>
	public void StartScoreEvent ()
	{
		Invoke ("TimeScoreEvent", 1.0f);
	}

	/// <summary>
	/// Enables the skip, then counts the time row from TimeBonusInt; TimeGame 100 gives a target of
	/// 130.
	/// </summary>
	void TimeScoreEvent ()
	{
		isCounting = true;
		int target = Mathf.RoundToInt (TimeGame * 1.3f);
		StartCoroutine ("CountToTimeScore", target);
		TimebonusPointsText.fontStyle = FontStyle.Bold;
		// If a skip has already happened, restores the final styling so that only the total is
		// bold.
		if (isStopped) {
			TimebonusPointsText.fontStyle = FontStyle.Normal;
			KillsScorePointsText.fontStyle = FontStyle.Normal;
			ChestsScorePointsText.fontStyle = FontStyle.Normal;
			ScoreScorePointsText.fontStyle = FontStyle.Normal;
			TotalScorePointsText.fontStyle = FontStyle.Bold;
		}

	}

	/// <summary>
	/// Scheduled 0.75 s after the time row finishes; it bolds its own row and unbolds the previous
	/// one. If this runs from a pending Invoke after a skip, the count goes from the already-final
	/// value to the same target while Kills is unchanged, and it chains no further.
	/// </summary>
	void KillScoreEvent ()
	{
		// Kills weighted by 3.3 and rounded: 10 kills give 33.
		int target = Mathf.RoundToInt (Kills * 3.3f);
		StartCoroutine ("CountToKillscore", target);
		KillsScorePointsText.fontStyle = FontStyle.Bold;
		TimebonusPointsText.fontStyle = FontStyle.Normal;
		if (isStopped) {
			TimebonusPointsText.fontStyle = FontStyle.Normal;
			KillsScorePointsText.fontStyle = FontStyle.Normal;
			ChestsScorePointsText.fontStyle = FontStyle.Normal;
			ScoreScorePointsText.fontStyle = FontStyle.Normal;
			TotalScorePointsText.fontStyle = FontStyle.Bold;
		}
	}

	void ChestScoreEvent ()
	{
		// Chests weighted by 10.8: 5 chests give 54.
		int target = Mathf.RoundToInt (Chests * 10.8f);
		StartCoroutine ("CountToChestScore", target);
		ChestsScorePointsText.fontStyle = FontStyle.Bold;
		KillsScorePointsText.fontStyle = FontStyle.Normal;
		if (isStopped) {
			TimebonusPointsText.fontStyle = FontStyle.Normal;
			KillsScorePointsText.fontStyle = FontStyle.Normal;
			ChestsScorePointsText.fontStyle = FontStyle.Normal;
			ScoreScorePointsText.fontStyle = FontStyle.Normal;
			TotalScorePointsText.fontStyle = FontStyle.Bold;
		}
	}

	void ScoreScoreEvent ()
	{
		// Scores is only rounded, not weighted: 2000.4 gives 2000.
		int target = Mathf.RoundToInt (Scores);
		StartCoroutine ("CountToScoreScore", target);
		ScoreScorePointsText.fontStyle = FontStyle.Bold;
		ChestsScorePointsText.fontStyle = FontStyle.Normal;
		if (isStopped) {
			TimebonusPointsText.fontStyle = FontStyle.Normal;
			KillsScorePointsText.fontStyle = FontStyle.Normal;
			ChestsScorePointsText.fontStyle = FontStyle.Normal;
			ScoreScorePointsText.fontStyle = FontStyle.Normal;
			TotalScorePointsText.fontStyle = FontStyle.Bold;
		}
	}

	void TotalScoreEvent ()
	{


		// Sums the row values after each count has snapped to its target; for the example inputs
		// this is 2217.
		Totalscores = TimeBonusInt + KillScoreInt + ChestScoreInt + ScoreScoresInt;
		StartCoroutine ("CountToTotalScore", Totalscores);
		TotalScorePointsText.fontStyle = FontStyle.Bold;
		ScoreScorePointsText.fontStyle = FontStyle.Normal;

	}

	/// <summary>
	/// Sets the rank text from the total, using half-open bands such as 3000 to 4999 for E. A total
	/// of 18000 or more is A++.
	/// </summary>
	void RankCalculator ()
	{
		// Example: 14500 falls in 14000 to 14999 and gets A, while 2217 gets F.
		if (TotalScoreInt < 3000) {
			RankText.text = "Rank: <color=red>F</color>";
		} else if (TotalScoreInt < 5000) {
			RankText.text = "Rank: <color=red>E</color>";
		} else if (TotalScoreInt < 8000) {
			RankText.text = "Rank: <color=red>D</color>";
		} else if (TotalScoreInt < 10000) {
			RankText.text = "Rank: <color=red>C</color>";
		} else if (TotalScoreInt < 14000) {
			RankText.text = "Rank: <color=red>B</color>";
		} else if (TotalScoreInt < 15000) {
			RankText.text = "Rank: <color=red>A</color>";
		} else if (TotalScoreInt < 18000) {
			RankText.text = "Rank: <color=red>A+</color>";
		} else {
			RankText.text = "Rank: <color=red>A++</color>";
		}

		// The button, the saving and ScoreIsFinished all wait a further half second.
		Invoke ("ShowNextButton", 0.5f);
	}


	/// <summary>
	/// Shows the next button, then updates the saved results of the current scene's stage; a scene
	/// named anything else saves nothing but still sets ScoreIsFinished.
	/// </summary>
	void ShowNextButton ()
	{
		FinalScoreOkButton.SetActive (true);

		if (Application.loadedLevelName == "Level01") {
			// Per-stage best, replaced only by a strictly higher total. PlayerPrefs.GetInt returns
			// 0 for a missing key, so a first run totalling 0 writes nothing here.
			if (PlayerPrefs.GetInt ("Stage1Totalscore") < TotalScoreInt) {
				//We need one here because the default is 0 for Rank and we want to realize the Unlock in the menu via if(Rank==1)
				PlayerPrefs.SetInt ("Stage1Rank", 1);
				PlayerPrefs.SetString ("Stage1RankText", RankText.text);
				PlayerPrefs.SetInt ("Stage1Totalscore", TotalScoreInt);
				// This best entry stores SelectedPlayer unchanged, while the highscore slots below
				// store SelectedPlayer + 1.
				PlayerPrefs.SetInt ("Stage1Head", GameMgr.SelectedPlayer);
				PlayerPrefs.Save ();
			}

			//HighscoreChecker
			if (PlayerPrefs.GetInt ("Stage1TotalscoreHS1") <= TotalScoreInt && !HighscoreIsSet) {
				// Set first so that a second call in this scene, for example after a skip during
				// the rank wait, cannot insert the same run again.
				HighscoreIsSet = true;
				//Firstly we get the first Highscore, then we overwrite it with our new totalscore,
				//then we overwrite the old totalscore with the next one

				int getInt2 = PlayerPrefs.GetInt ("Stage1TotalscoreHS1");
				int getInt3 = PlayerPrefs.GetInt ("Stage1TotalscoreHS2");
				int getInt4 = PlayerPrefs.GetInt ("Stage1TotalscoreHS3");

				string getText2 = PlayerPrefs.GetString ("Stage1RankTextHS1");
				string getText3 = PlayerPrefs.GetString ("Stage1RankTextHS2");
				string getText4 = PlayerPrefs.GetString ("Stage1RankTextHS3");


				int getHead1 = PlayerPrefs.GetInt ("Stage1HeadHS1");
				int getHead2 = PlayerPrefs.GetInt ("Stage1HeadHS2");
				int getHead3 = PlayerPrefs.GetInt ("Stage1HeadHS3");

				PlayerPrefs.SetInt ("Stage1TotalscoreHS1", TotalScoreInt);
				PlayerPrefs.SetInt ("Stage1TotalscoreHS2", getInt2);
				PlayerPrefs.SetInt ("Stage1TotalscoreHS3", getInt3);
				PlayerPrefs.SetInt ("Stage1TotalscoreHS4", getInt4);
			
				PlayerPrefs.SetString ("Stage1RankTextHS1", RankText.text);
				PlayerPrefs.SetString ("Stage1RankTextHS2", getText2);
				PlayerPrefs.SetString ("Stage1RankTextHS3", getText3);
				PlayerPrefs.SetString ("Stage1RankTextHS4", getText4);
			
				PlayerPrefs.SetInt ("Stage1HeadHS1", GameMgr.SelectedPlayer + 1);
				PlayerPrefs.SetInt ("Stage1HeadHS2", getHead1);
				PlayerPrefs.SetInt ("Stage1HeadHS3", getHead2);
				PlayerPrefs.SetInt ("Stage1HeadHS4", getHead3);
			
				PlayerPrefs.Save ();
			} else if (PlayerPrefs.GetInt ("Stage1TotalscoreHS2") <= TotalScoreInt && !HighscoreIsSet) {
				HighscoreIsSet = true;

				int getInt3 = PlayerPrefs.GetInt ("Stage1TotalscoreHS2");
				int getInt4 = PlayerPrefs.GetInt ("Stage1TotalscoreHS3");

				string getText3 = PlayerPrefs.GetString ("Stage1RankTextHS2");
				string getText4 = PlayerPrefs.GetString ("Stage1RankTextHS3");

				int getHead2 = PlayerPrefs.GetInt ("Stage1HeadHS2");
				int getHead3 = PlayerPrefs.GetInt ("Stage1HeadHS3");

			
				PlayerPrefs.SetInt ("Stage1TotalscoreHS2", TotalScoreInt);
				PlayerPrefs.SetInt ("Stage1TotalscoreHS3", getInt3);
				PlayerPrefs.SetInt ("Stage1TotalscoreHS4", getInt4);
			
				PlayerPrefs.SetString ("Stage1RankTextHS2", RankText.text);
				PlayerPrefs.SetString ("Stage1RankTextHS3", getText3);
				PlayerPrefs.SetString ("Stage1RankTextHS4", getText4);
			
				PlayerPrefs.SetInt ("Stage1HeadHS2", GameMgr.SelectedPlayer + 1);
				PlayerPrefs.SetInt ("Stage1HeadHS3", getHead2);
				PlayerPrefs.SetInt ("Stage1HeadHS4", getHead3);
			
				PlayerPrefs.Save ();
			} else if (PlayerPrefs.GetInt ("Stage1TotalscoreHS3") <= TotalScoreInt && !HighscoreIsSet) {
				HighscoreIsSet = true;

				int getInt4 = PlayerPrefs.GetInt ("Stage1TotalscoreHS3");

				string getText4 = PlayerPrefs.GetString ("Stage1RankTextHS3");

				int getHead3 = PlayerPrefs.GetInt ("Stage1HeadHS3");
			
				PlayerPrefs.SetInt ("Stage1TotalscoreHS3", TotalScoreInt);
				PlayerPrefs.SetInt ("Stage1TotalscoreHS4", getInt4);
			
				PlayerPrefs.SetString ("Stage1RankTextHS3", RankText.text);
				PlayerPrefs.SetString ("Stage1RankTextHS4", getText4);
			
				PlayerPrefs.SetInt ("Stage1HeadHS3", GameMgr.SelectedPlayer + 1);
				PlayerPrefs.SetInt ("Stage1HeadHS4", getHead3);
			
				PlayerPrefs.Save ();
			} else if (PlayerPrefs.GetInt ("Stage1TotalscoreHS4") <= TotalScoreInt && !HighscoreIsSet) {
				HighscoreIsSet = true;
				PlayerPrefs.SetInt ("Stage1TotalscoreHS4", TotalScoreInt);
				PlayerPrefs.SetString ("Stage1RankTextHS4", RankText.text);
				PlayerPrefs.SetInt ("Stage1HeadHS4", GameMgr.SelectedPlayer + 1);
			
				PlayerPrefs.Save ();
			}
		} else if (Application.loadedLevelName == "Level02") {
			if (PlayerPrefs.GetInt ("Stage2Totalscore") < TotalScoreInt) {
				//We need one here because the default is 0 for Rank and we want to realize the Unlock in the menu via if(Rank==1)
				PlayerPrefs.SetInt ("Stage2Rank", 1);
				PlayerPrefs.SetString ("Stage2RankText", RankText.text);
				PlayerPrefs.SetInt ("Stage2Totalscore", TotalScoreInt);
				PlayerPrefs.SetInt ("Stage2Head", GameMgr.SelectedPlayer);
			
				PlayerPrefs.Save ();
			}
		
			//HighscoreChecker
			if (PlayerPrefs.GetInt ("Stage2TotalscoreHS1") <= TotalScoreInt && !HighscoreIsSet) {
				HighscoreIsSet = true;
				//Firstly we get the first Highscore, then we overwrite it with our new totalscore,
				//then we overwrite the old totalscore with the next one
			
				int getInt2 = PlayerPrefs.GetInt ("Stage2TotalscoreHS1");
				int getInt3 = PlayerPrefs.GetInt ("Stage2TotalscoreHS2");
				int getInt4 = PlayerPrefs.GetInt ("Stage2TotalscoreHS3");
			
				string getText2 = PlayerPrefs.GetString ("Stage2RankTextHS1");
				string getText3 = PlayerPrefs.GetString ("Stage2RankTextHS2");
				string getText4 = PlayerPrefs.GetString ("Stage2RankTextHS3");
			
			
				int getHead1 = PlayerPrefs.GetInt ("Stage2HeadHS1");
				int getHead2 = PlayerPrefs.GetInt ("Stage2HeadHS2");
				int getHead3 = PlayerPrefs.GetInt ("Stage2HeadHS3");
			
				PlayerPrefs.SetInt ("Stage2TotalscoreHS1", TotalScoreInt);
				PlayerPrefs.SetInt ("Stage2TotalscoreHS2", getInt2);
				PlayerPrefs.SetInt ("Stage2TotalscoreHS3", getInt3);
				PlayerPrefs.SetInt ("Stage2TotalscoreHS4", getInt4);
			
				PlayerPrefs.SetString ("Stage2RankTextHS1", RankText.text);
				PlayerPrefs.SetString ("Stage2RankTextHS2", getText2);
				PlayerPrefs.SetString ("Stage2RankTextHS3", getText3);
				PlayerPrefs.SetString ("Stage2RankTextHS4", getText4);
			
				PlayerPrefs.SetInt ("Stage2HeadHS1", GameMgr.SelectedPlayer + 1);
				PlayerPrefs.SetInt ("Stage2HeadHS2", getHead1);
				PlayerPrefs.SetInt ("Stage2HeadHS3", getHead2);
				PlayerPrefs.SetInt ("Stage2HeadHS4", getHead3);
			
				PlayerPrefs.Save ();
			} else if (PlayerPrefs.GetInt ("Stage2TotalscoreHS2") <= TotalScoreInt && !HighscoreIsSet) {
				HighscoreIsSet = true;
			
				int getInt3 = PlayerPrefs.GetInt ("Stage2TotalscoreHS2");
				int getInt4 = PlayerPrefs.GetInt ("Stage2TotalscoreHS3");
			
				string getText3 = PlayerPrefs.GetString ("Stage2RankTextHS2");
				string getText4 = PlayerPrefs.GetString ("Stage2RankTextHS3");
			
				int getHead2 = PlayerPrefs.GetInt ("Stage2HeadHS2");
				int getHead3 = PlayerPrefs.GetInt ("Stage2HeadHS3");
			
			
				PlayerPrefs.SetInt ("Stage2TotalscoreHS2", TotalScoreInt);
				PlayerPrefs.SetInt ("Stage2TotalscoreHS3", getInt3);
				PlayerPrefs.SetInt ("Stage2TotalscoreHS4", getInt4);
			
				PlayerPrefs.SetString ("Stage2RankTextHS2", RankText.text);
				PlayerPrefs.SetString ("Stage2RankTextHS3", getText3);
				PlayerPrefs.SetString ("Stage2RankTextHS4", getText4);
			
				PlayerPrefs.SetInt ("Stage2HeadHS2", GameMgr.SelectedPlayer + 1);
				PlayerPrefs.SetInt ("Stage2HeadHS3", getHead2);
				PlayerPrefs.SetInt ("Stage2HeadHS4", getHead3);
			
				PlayerPrefs.Save ();
			} else if (PlayerPrefs.GetInt ("Stage2TotalscoreHS3") <= TotalScoreInt && !HighscoreIsSet) {
				HighscoreIsSet = true;
			
				int getInt4 = PlayerPrefs.GetInt ("Stage2TotalscoreHS3");
			
				string getText4 = PlayerPrefs.GetString ("Stage2RankTextHS3");
			
				int getHead3 = PlayerPrefs.GetInt ("Stage2HeadHS3");
			
				PlayerPrefs.SetInt ("Stage2TotalscoreHS3", TotalScoreInt);
				PlayerPrefs.SetInt ("Stage2TotalscoreHS4", getInt4);
			
				PlayerPrefs.SetString ("Stage2RankTextHS3", RankText.text);
				PlayerPrefs.SetString ("Stage2RankTextHS4", getText4);
			
				PlayerPrefs.SetInt ("Stage2HeadHS3", GameMgr.SelectedPlayer + 1);
				PlayerPrefs.SetInt ("Stage2HeadHS4", getHead3);
			
				PlayerPrefs.Save ();
			} else if (PlayerPrefs.GetInt ("Stage2TotalscoreHS4") <= TotalScoreInt && !HighscoreIsSet) {
				HighscoreIsSet = true;
				PlayerPrefs.SetInt ("Stage2TotalscoreHS4", TotalScoreInt);
				PlayerPrefs.SetString ("Stage2RankTextHS4", RankText.text);
				PlayerPrefs.SetInt ("Stage2HeadHS4", GameMgr.SelectedPlayer + 1);
			
				PlayerPrefs.Save ();
			}
		} else if (Application.loadedLevelName == "Level03") {
			if (PlayerPrefs.GetInt ("Stage3Totalscore") < TotalScoreInt) {
				//We need one here because the default is 0 for Rank and we want to realize the Unlock in the menu via if(Rank==1)
				PlayerPrefs.SetInt ("Stage3Rank", 1);
				PlayerPrefs.SetString ("Stage3RankText", RankText.text);
				PlayerPrefs.SetInt ("Stage3Totalscore", TotalScoreInt);
				PlayerPrefs.SetInt ("Stage3Head", GameMgr.SelectedPlayer);
			
				PlayerPrefs.Save ();
			}
		
			//HighscoreChecker
			if (PlayerPrefs.GetInt ("Stage3TotalscoreHS1") <= TotalScoreInt && !HighscoreIsSet) {
				HighscoreIsSet = true;
				//Firstly we get the first Highscore, then we overwrite it with our new totalscore,
				//then we overwrite the old totalscore with the next one
			
				int getInt2 = PlayerPrefs.GetInt ("Stage3TotalscoreHS1");
				int getInt3 = PlayerPrefs.GetInt ("Stage3TotalscoreHS2");
				int getInt4 = PlayerPrefs.GetInt ("Stage3TotalscoreHS3");
			
				string getText2 = PlayerPrefs.GetString ("Stage3RankTextHS1");
				string getText3 = PlayerPrefs.GetString ("Stage3RankTextHS2");
				string getText4 = PlayerPrefs.GetString ("Stage3RankTextHS3");
			
			
				int getHead1 = PlayerPrefs.GetInt ("Stage3HeadHS1");
				int getHead2 = PlayerPrefs.GetInt ("Stage3HeadHS2");
				int getHead3 = PlayerPrefs.GetInt ("Stage3HeadHS3");
			
				PlayerPrefs.SetInt ("Stage3TotalscoreHS1", TotalScoreInt);
				PlayerPrefs.SetInt ("Stage3TotalscoreHS2", getInt2);
				PlayerPrefs.SetInt ("Stage3TotalscoreHS3", getInt3);
				PlayerPrefs.SetInt ("Stage3TotalscoreHS4", getInt4);
			
				PlayerPrefs.SetString ("Stage3RankTextHS1", RankText.text);
				PlayerPrefs.SetString ("Stage3RankTextHS2", getText2);
				PlayerPrefs.SetString ("Stage3RankTextHS3", getText3);
				PlayerPrefs.SetString ("Stage3RankTextHS4", getText4);
			
				PlayerPrefs.SetInt ("Stage3HeadHS1", GameMgr.SelectedPlayer + 1);
				PlayerPrefs.SetInt ("Stage3HeadHS2", getHead1);
				PlayerPrefs.SetInt ("Stage3HeadHS3", getHead2);
				PlayerPrefs.SetInt ("Stage3HeadHS4", getHead3);
			
				PlayerPrefs.Save ();
			} else if (PlayerPrefs.GetInt ("Stage3TotalscoreHS2") <= TotalScoreInt && !HighscoreIsSet) {
				HighscoreIsSet = true;
			
				int getInt3 = PlayerPrefs.GetInt ("Stage3TotalscoreHS2");
				int getInt4 = PlayerPrefs.GetInt ("Stage3TotalscoreHS3");
			
				string getText3 = PlayerPrefs.GetString ("Stage3RankTextHS2");
				string getText4 = PlayerPrefs.GetString ("Stage3RankTextHS3");
			
				int getHead2 = PlayerPrefs.GetInt ("Stage3HeadHS2");
				int getHead3 = PlayerPrefs.GetInt ("Stage3HeadHS3");
			
			
				PlayerPrefs.SetInt ("Stage3TotalscoreHS2", TotalScoreInt);
				PlayerPrefs.SetInt ("Stage3TotalscoreHS3", getInt3);
				PlayerPrefs.SetInt ("Stage3TotalscoreHS4", getInt4);
			
				PlayerPrefs.SetString ("Stage3RankTextHS2", RankText.text);
				PlayerPrefs.SetString ("Stage3RankTextHS3", getText3);
				PlayerPrefs.SetString ("Stage3RankTextHS4", getText4);
			
				PlayerPrefs.SetInt ("Stage3HeadHS2", GameMgr.SelectedPlayer + 1);
				PlayerPrefs.SetInt ("Stage3HeadHS3", getHead2);
				PlayerPrefs.SetInt ("Stage3HeadHS4", getHead3);
			
				PlayerPrefs.Save ();
			} else if (PlayerPrefs.GetInt ("Stage3TotalscoreHS3") <= TotalScoreInt && !HighscoreIsSet) {
				HighscoreIsSet = true;
			
				int getInt4 = PlayerPrefs.GetInt ("Stage3TotalscoreHS3");
			
				string getText4 = PlayerPrefs.GetString ("Stage3RankTextHS3");
			
				int getHead3 = PlayerPrefs.GetInt ("Stage3HeadHS3");
			
				PlayerPrefs.SetInt ("Stage3TotalscoreHS3", TotalScoreInt);
				PlayerPrefs.SetInt ("Stage3TotalscoreHS4", getInt4);
			
				PlayerPrefs.SetString ("Stage3RankTextHS3", RankText.text);
				PlayerPrefs.SetString ("Stage3RankTextHS4", getText4);
			
				PlayerPrefs.SetInt ("Stage3HeadHS3", GameMgr.SelectedPlayer + 1);
				PlayerPrefs.SetInt ("Stage3HeadHS4", getHead3);
			
				PlayerPrefs.Save ();
			} else if (PlayerPrefs.GetInt ("Stage3TotalscoreHS4") <= TotalScoreInt && !HighscoreIsSet) {
				HighscoreIsSet = true;
				PlayerPrefs.SetInt ("Stage3TotalscoreHS4", TotalScoreInt);
				PlayerPrefs.SetString ("Stage3RankTextHS4", RankText.text);
				PlayerPrefs.SetInt ("Stage3HeadHS4", GameMgr.SelectedPlayer + 1);
			
				PlayerPrefs.Save ();
			}
		}
		// Reached after any branch or none; from now on a release in Update loads the next scene.
		ScoreIsFinished = true;
	}



	/// <summary>
	/// Counts from the current value to target over duration seconds: with start 0 and target 130,
	/// at 0.375 s progress is 0.5, giving 65. The timer grows only after each yield, so the first
	/// frame shows the start value and the loop ends before progress reaches 1.
	/// </summary>
	IEnumerator CountToTimeScore (int target)
	{
		int start = TimeBonusInt;
		float timer = 0;

		while (timer < duration) {
			float progress = timer / duration;
			// The cast truncates, so for positive targets the values in between round down.
			TimeBonusInt = (int)(Mathf.Lerp (start, target, progress));
			yield return null;

			timer += Time.deltaTime;
		}

		// Snaps to the exact target, which the loop itself never reaches.
		TimeBonusInt = target;

		// The next event is scheduled only if there was no skip, after a further duration-second
		// pause.
		if (!isStopped) 
			Invoke ("KillScoreEvent", duration);
	}


	/// <summary>
	/// Same pattern as the time row, applied to KillScoreInt; it then schedules ChestScoreEvent.
	/// </summary>
	IEnumerator CountToKillscore (int target)
	{
		int start = KillScoreInt;
		float timer = 0;
		
		
		
		while (timer < duration)
		{
			float progress = timer / duration;
			KillScoreInt = (int)(Mathf.Lerp(start, target, progress));
			yield return null;
			
			timer += Time.deltaTime;
		}

		KillScoreInt = target;
		
		if(!isStopped)
			Invoke("ChestScoreEvent", duration);
	}




	/// <summary>
	/// Same pattern for ChestScoreInt; it then schedules ScoreScoreEvent.
	/// </summary>
	IEnumerator CountToChestScore (int target)
	{
		int start = ChestScoreInt;
		float timer = 0;
		
		
		
		while (timer < duration)
		{
			float progress = timer / duration;
			ChestScoreInt = (int)(Mathf.Lerp(start, target, progress));
			yield return null;
			
			timer += Time.deltaTime;
		}

		ChestScoreInt = target;

		if(!isStopped)
			Invoke("ScoreScoreEvent",duration);
	}



	/// <summary>
	/// Same pattern for ScoreScoresInt; it then schedules TotalScoreEvent.
	/// </summary>
	IEnumerator CountToScoreScore (int target)
	{
		int start = ScoreScoresInt;
		float timer = 0;
		
		
		
		while (timer < duration)
		{
			float progress = timer / duration;
			ScoreScoresInt = (int)(Mathf.Lerp(start, target, progress));
			yield return null;
			
			timer += Time.deltaTime;
		}

		ScoreScoresInt = target;
		
		if(!isStopped)
			Invoke("TotalScoreEvent",duration);	
	}


	/// <summary>
	/// Counts the total from its current value, which is 0 on a first run.
	/// </summary>
	IEnumerator CountToTotalScore (int target)
	{
		int start = TotalScoreInt;
		float timer = 0;
		
		
		
		while (timer < duration)
		{
			float progress = timer / duration;
			TotalScoreInt = (int)(Mathf.Lerp(start, target, progress));
			yield return null;
			
			timer += Time.deltaTime;
		}

		TotalScoreInt = target;

		// Without a skip, the rank appears 0.75 s after the total finishes.
		if(!isStopped)
			Invoke("RankCalculator",duration);
	}


}
