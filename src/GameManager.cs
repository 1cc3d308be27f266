/*
 * Runs one play session. Awake looks up scene objects by name or tag and reads the saved unlock
 * flags. Start hides the pause, game-over and final-score panels, spawns the chosen character and
 * starts a half-second unlock poll. While in GameStart, each Update refreshes the HUD, schedules
 * one chest or bomb when its counter is zero and watches the pause keys; joystick button 0 then
 * acts on game-over or on the highlighted pause entry. Directional input is debounced through
 * PadControl and the DpadControl coroutine before it moves the pause selection.
 */
using UnityEngine;
using System;
using System.Collections;

public class GameManager : MonoBehaviour {
	
	public GameStates GameStatesRef;
	/// <summary>
	/// Within this class, pausing switches GameStart to GamePause and back, GameOverMenu sets
	/// GameOver, and confirming the game-over button sets GameEnd; StoryMode is never assigned
	/// here.
	/// </summary>
	public enum GameStates {StoryMode, GameStart, GamePause, GameOver, GameEnd};
	
	/// <summary>
	/// padReleased must be true for PadControl to start a DpadControl coroutine, and padDelay is
	/// how long that coroutine waits before acting.
	/// </summary>
	private bool padReleased = true;
	private float padDelay = 0.27f;
	
	//Unlock Game Objects
	public GameObject NewCharacterUnlockedUI;
	public GameObject NewStageUnlockedUI;
	
	//Player Prefs
	public int TotalChestsInt;
	public int ChestNoMonsterEscape;
	/// <summary>
	/// Each unlock flag is 0 while locked and becomes 1 once UnlockChecker grants it, both in
	/// memory and in PlayerPrefs.
	/// </summary>
	private int P2Unlocked; //Chests x20
	private int P3Unlocked; //Chests x40
	private int P4Unlocked; //Total Chests x1000
	private int P5Unlocked; //ChestNoMonsterEscape x20
	private int P6Unlocked; //ChestNoMonsterEscape x40
	private int L2Unlocked; //Kills x100
	private int L3Unlocked; //Kills x200
	
	//Sound Manager
	private SoundManager SoundMgr;
	
	//OnGUI Buttons
	private int PauseMenuButtonInt;
	
	//Character Selection
	public int SelectedPlayer;
	/// <summary>
	/// Indexed by SelectedPlayer in SpawnPlayer, so it needs an entry for every index
	/// SceneConnector can supply.
	/// </summary>
	public GameObject[] PlayerPrefabs;
	
	//Chest Spawner
	public GameObject ChestPrefab;
	
	//Bomb Spawner
	public GameObject BombPrefab;
	
	//Game Objects
	private GameObject[] ChestSpawner;
	private GameObject[] BombSpawner;
	private GameObject PlayerSpawner;
	
	private GameObject PauseMenu;
	
	private GameObject IngameGUI;
	private GameObject GameOverGUI;
	private GameObject GameOverOkButton;
	private GameObject FinalScoreGUI;
	
	private TextMesh KillsText;
	private TextMesh ScoreText;
	private TextMesh TimerText;
	private TextMesh ChestText;
	
	//Pause Menu
	private TextMesh ResumeButtonText;
	private TextMesh RestartButtonText;
	private TextMesh ExitButtonText;
	
	private bool isPause;
	
	//Scores
	public int Bombs;
	private TextMesh BombsValueText;
	
	public int KillsInt;
	public int ScoreInt;
	public int ChestInt;
	
	/// <summary>
	/// SpawnChest raises this and nothing here lowers it, so Update schedules a new chest only
	/// while it is still 0.
	/// </summary>
	public int ChestSpwanCount;
	
	public int BombSpwanCount;
	
	//GO Text Button
	private bool GOButton;
	
	//Game Timer
	private float TimerFloat;
	/// <summary>
	/// Measured with Time.time, which is scaled, so time at timeScale 0 adds nothing and ten real
	/// seconds at 0.5 add only five.
	/// </summary>
	private float EllapsedTime;
	
	/// <summary>
	/// These flags stop Update from queuing another spawn on every frame during the Invoke delay;
	/// the spawn method clears its flag when it runs.
	/// </summary>
	private bool chestIsSpawned;
	private bool bombIsSpawned;
	
	//Final Score Manager
	private FinalScoreManager FSM;
	
	//Player
	private PlayerControl PlayerControlRef;
	
	void Awake () {
		FSM = GameObject.Find("FinalScore").GetComponent<FinalScoreManager>();
		
		SoundMgr = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		
		ChestSpawner 	= GameObject.FindGameObjectsWithTag("ChestSpawner");
		PlayerSpawner 	= GameObject.FindWithTag("PlayerSpawner");
		
		// These panels are looked up before Start deactivates them, because GameObject.Find does
		// not return inactive objects.
		PauseMenu 		= GameObject.Find("PauseMenu");
		
		IngameGUI 		= GameObject.Find("IngameGUI");
		
		GameOverGUI		= GameObject.Find("GameOver");
		FinalScoreGUI	= GameObject.Find("FinalScore");
		
		TimerText 		= GameObject.Find("TimeText").GetComponent<TextMesh>();
		KillsText 		= GameObject.Find("KillsText").GetComponent<TextMesh>();
		ChestText		= GameObject.Find("ChestText").GetComponent<TextMesh>();
		
		GameOverOkButton	= GameObject.Find("nextButtonGameOver");
		
		ResumeButtonText		= GameObject.Find("ResumeButton").GetComponent<TextMesh>();
		RestartButtonText		= GameObject.Find("RestartButton").GetComponent<TextMesh>();
		ExitButtonText			= GameObject.Find("ExitButton").GetComponent<TextMesh>();
		
		//PlayerPrefs Unlocked
		P2Unlocked 			= PlayerPrefs.GetInt("Player2UnlockedKey");
		// PlayerPrefs.GetInt returns 0 for a missing key, so on a first run this flag and every
		// other unlock flag read as locked.
		P3Unlocked			= PlayerPrefs.GetInt("Player3UnlockedKey");
		P4Unlocked			= PlayerPrefs.GetInt("Player4UnlockedKey");
		P5Unlocked			= PlayerPrefs.GetInt("Player5UnlockedKey");
		P6Unlocked			= PlayerPrefs.GetInt("Player6UnlockedKey");
		L2Unlocked			= PlayerPrefs.GetInt("Stage2UnlockedKey");
		L3Unlocked			= PlayerPrefs.GetInt("Stage3UnlockedKey");
		
		//Bomb
		BombsValueText		= GameObject.Find("BombValueText").GetComponent<TextMesh>();
		BombSpawner 		= GameObject.FindGameObjectsWithTag("BombSpawner");
	}
	
	void Start () {
		GameOverOkButton.SetActive(false);
		
		PauseMenu.SetActive(false);
		GameOverGUI.SetActive(false);
		FinalScoreGUI.SetActive(false);
		
		TimerFloat = Time.time;
		
		TimerText.text = "Time: " + "0";
		KillsText.text = "Kills: " + KillsInt.ToString();
		ChestText.text = "Chests: " + ChestInt.ToString();
		
		GameStatesRef = GameStates.GameStart;
		
		// SelectedPlayer has to be set before SpawnPlayer, which uses it as the prefab index.
		SelectedPlayer = SceneConnector.Instance.SelectedPlayer;
		
		SpawnPlayer();
		
		TotalChestsInt 	= PlayerPrefs.GetInt("TotalChestsKey");
		// Invoke timing follows timeScale, so these checks stop while the game is paused at
		// timeScale 0.
		InvokeRepeating("UnlockChecker", 0.5f, 0.5f);
		
		BombsValueText.text = Bombs + " x";
	}
	
	void Update () {
		
		PadControl();
		
		if(GameStatesRef == GameStates.GameStart){
			KillsText.text = "Kills: " + KillsInt.ToString();
			ChestText.text = "Chests: " + ChestInt.ToString();
			
			EllapsedTime = Time.time - TimerFloat;
			TimerText.text = "Time: " + Mathf.RoundToInt(EllapsedTime).ToString();
			
			//Spawn Chests:
			if(ChestSpwanCount == 0 && !chestIsSpawned){
				
				chestIsSpawned = true;
				Invoke("SpawnChest", 2);
			}
			
			//Spawn Bombs:
			if(BombSpwanCount == 0 && !bombIsSpawned){
				bombIsSpawned = true;
				// The int overload of Random.Range excludes its maximum, so the delay is a whole
				// number from 10 to 19 seconds.
				Invoke("SpawnBomb", UnityEngine.Random.Range(10,20));
			}
			
			
			if (Input.GetKeyUp(KeyCode.JoystickButton7) || Input.GetKeyUp(KeyCode.P) || Input.GetKeyUp(KeyCode.Menu)) {
				if(isPause == false){
					GameStatesRef = GameStates.GamePause;
					PauseMenu.SetActive(true);
					Time.timeScale = 0;
					
					// WaitForSeconds counts scaled time, so a nonzero wait would never end at
					// timeScale 0; 0.27 × 0 = 0 lets menu navigation respond at once.
					padDelay = 0.27f * Time.timeScale;
					
					isPause = true;
					
					// PauseMenuButtonInt keeps its value from the previous pause, so this redraws
					// the highlight on whichever entry was last selected.
					ButtonAction();
				}
			}
				
		}
		
		// GOButton only turns true 2.5 seconds after GameOverMenu, so earlier presses are ignored.
		if(Input.GetKeyUp(KeyCode.JoystickButton0) && GameStatesRef == GameStates.GameOver && GOButton){
			GOButton = false;
			GameStatesRef = GameStates.GameEnd;
			FinalScoreMenu();
		}else if(Input.GetKeyUp(KeyCode.JoystickButton0) && GameStatesRef == GameStates.GamePause){
			// Entry 0 resumes play, 1 reloads the current scene and 2 goes to the loading scene
			// with levelToLoad 3. Time.timeScale is reset first because it is global and persists
			// across scene loads.
			if(PauseMenuButtonInt == 0){
				PauseManager();
			}else if(PauseMenuButtonInt == 1){
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel);
			}else if(PauseMenuButtonInt == 2){
				Time.timeScale = 1;
				SceneConnector.levelToLoad = 3;
				Application.LoadLevel("Loading");
			}
		}
	}
	
	/// <summary>
	/// A value of 0 adds a bomb and 1 removes one; any other value changes nothing, and the count
	/// has no lower bound here.
	/// </summary>
	public void UpdateBombs(int value){
		if(value == 0){
			Bombs++;
			BombsValueText.text = Bombs + " x";
		}else if(value == 1){
			Bombs--;
			BombsValueText.text = Bombs + " x";
		}
	}
	
	public void PauseManager(){
		if(GameStatesRef == GameStates.GamePause){
			GameStatesRef = GameStates.GameStart;
			PauseMenu.SetActive(false);
			
			// If the player's slow motion was active when the game was paused, that half speed is
			// restored instead of normal speed.
			if(PlayerControlRef.isSloMo){
				Time.timeScale = 0.5f;
			}else{
				Time.timeScale = 1;
			}
			
			padDelay = 0.27f;
			
			isPause = false;
		}
	}
	
	void SpawnPlayer(){
		CameraFollow mainCamera;
		
		FollowPlayer healthDisplay;
		FollowPlayer slomoDisplay;
		
		Score score;
		
		score = GameObject.Find("Score").GetComponent<Score>();
		
		mainCamera = GameObject.Find("mainCamera").GetComponent<CameraFollow>();
		
		healthDisplay = GameObject.Find("ui_healthDisplay").GetComponent<FollowPlayer>();
		slomoDisplay = GameObject.Find("ui_slomoDisplay").GetComponent<FollowPlayer>();
		
		// The player is placed at the spawner's x and y with z forced to 0. The camera, the health
		// display, the score and, for characters that can use slow motion, the slow-motion display
		// are then all pointed at this instance.
		GameObject SpawnedPlayer = Instantiate(PlayerPrefabs[SelectedPlayer], new Vector3(PlayerSpawner.transform.position.x, PlayerSpawner.transform.position.y, 0), transform.rotation) as GameObject;
		PlayerControlRef = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		
		healthDisplay.player = SpawnedPlayer.transform;
		if(PlayerControlRef.playerCanSloMo){
			slomoDisplay.enabled = true;
			slomoDisplay.player = SpawnedPlayer.transform;
		}
		mainCamera.player = SpawnedPlayer.transform;
		
		score.playerControl = SpawnedPlayer.GetComponent<PlayerControl>();
	}
	
	void SpawnChest(){
		
		ChestSpwanCount++;
		
		// The max-exclusive int Range gives an index from 0 to Length−1, so at least one object
		// tagged ChestSpawner must exist.
		int SpawnerSelector = UnityEngine.Random.Range(0,ChestSpawner.Length);
		
		Instantiate(ChestPrefab, new Vector3(ChestSpawner[SpawnerSelector].transform.position.x, ChestSpawner[SpawnerSelector].transform.position.y, 0), transform.rotation);
		chestIsSpawned = false;
		
	}
	
	void SpawnBomb(){
		BombSpwanCount++;
		
		int SpawnerSelector = UnityEngine.Random.Range(0,BombSpawner.Length);
		
		Instantiate(BombPrefab, new Vector3(BombSpawner[SpawnerSelector].transform.position.x, BombSpawner[SpawnerSelector].transform.position.y, 0), transform.rotation);
		bombIsSpawned = false;
		
	}
	
	public void GameOverMenu(){
		GameStatesRef = GameStates.GameOver;
		GameOverGUI.SetActive(true);
		
		// Resetting timeScale to 1 ensures that pause or slow motion cannot hold up the 2.5-second
		// Invoke below.
		Time.timeScale = 1;
		SoundMgr.onGameOver();
		Invoke("GameOverNextButton", 2.5f);
		
	}
	
	void GameOverNextButton(){
		GameOverOkButton.SetActive(true);
		// TotalChestsInt is saved unchanged from the value Start loaded, since nothing in this
		// class adds to it.
		PlayerPrefs.SetInt("TotalChestsKey", TotalChestsInt);
		
		GOButton = true;
	}
	
	void FinalScoreMenu(){
		
		IngameGUI.SetActive(false);
		GameOverGUI.SetActive(false);
		FinalScoreGUI.SetActive(true);
		
		// The run's stats are copied into the FinalScoreManager before StartScoreEvent so that it
		// reads this game's values.
		FSM.TimeGame		= EllapsedTime;
		FSM.Kills			= KillsInt;
		FSM.Chests			= ChestInt;
		FSM.Scores			= ScoreInt;
		
		SoundMgr.PlayBackgroundMusic(2);
		
		FSM.StartScoreEvent();
	}
	
	/// <summary>
	/// Only the highlight changes here; the chosen entry is carried out in Update when joystick
	/// button 0 is released.
	/// </summary>
	private void ButtonAction(){
		if(GameStatesRef == GameStates.GamePause){
			if(PauseMenuButtonInt == 0){
				onResumeButton();
			}else if (PauseMenuButtonInt == 1){
				onRestartButton();
			}else if (PauseMenuButtonInt == 2){
				onExitButton();
			}
		}
	}
	
	//Pause Menu
	private void onResumeButton(){
		// The selected entry is drawn bold at size 115 and the other two normal at size 100.
		ResumeButtonText.fontStyle = FontStyle.Bold;
		ResumeButtonText.fontSize = 115;
		
		RestartButtonText.fontStyle = FontStyle.Normal;
		RestartButtonText.fontSize = 100;
		
		ExitButtonText.fontStyle = FontStyle.Normal;
		ExitButtonText.fontSize = 100;
	}
	
	private void onRestartButton(){
		ResumeButtonText.fontStyle = FontStyle.Normal;
		ResumeButtonText.fontSize = 100;
		
		RestartButtonText.fontStyle = FontStyle.Bold;
		RestartButtonText.fontSize = 115;
		
		ExitButtonText.fontStyle = FontStyle.Normal;
		ExitButtonText.fontSize = 100;
	}
	
	private void onExitButton(){
		ResumeButtonText.fontStyle = FontStyle.Normal;
		ResumeButtonText.fontSize = 100;
		
		RestartButtonText.fontStyle = FontStyle.Normal;
		RestartButtonText.fontSize = 100;
		
		ExitButtonText.fontStyle = FontStyle.Bold;
		ExitButtonText.fontSize = 115;
	}
	
	/// <summary>
	/// Setting each flag to 1 makes its branch fire once. P2 and P3 use this run's ChestInt, while
	/// P4 uses the saved total loaded at Start. If ChestInt reaches 40 between polls with both
	/// flags still 0, the same call unlocks P2 and P3 and spawns two popups at one spot.
	/// </summary>
	private void UnlockChecker(){
		//Player 2 Unlock
		if(P2Unlocked == 0 && ChestInt >= 20){
			Vector3 OnGUIPos = GameObject.Find("OnGUIUnlocksText").transform.position;
			P2Unlocked = 1;
			PlayerPrefs.SetInt("Player2UnlockedKey", 1);
			Instantiate(NewCharacterUnlockedUI, new Vector3(OnGUIPos.x, OnGUIPos.y, 0), Quaternion.identity);
		}
		
		//Player 3 Unlock
		if(P3Unlocked == 0 && ChestInt >= 40){
			Vector3 OnGUIPos = GameObject.Find("OnGUIUnlocksText").transform.position;
			P3Unlocked = 1;
			PlayerPrefs.SetInt("Player3UnlockedKey", 1);
			Instantiate(NewCharacterUnlockedUI, new Vector3(OnGUIPos.x, OnGUIPos.y, 0), Quaternion.identity);
		}
		
		//Player 4 Unlock
		if(P4Unlocked == 0 && TotalChestsInt >= 1000){
			Vector3 OnGUIPos = GameObject.Find("OnGUIUnlocksText").transform.position;
			P4Unlocked = 1;
			PlayerPrefs.SetInt("Player4UnlockedKey", 1);
			Instantiate(NewCharacterUnlockedUI, new Vector3(OnGUIPos.x, OnGUIPos.y, 0), Quaternion.identity);
		}
		
		//Player 5 Unlock
		if(P5Unlocked == 0 && ChestNoMonsterEscape >= 20){
			Vector3 OnGUIPos = GameObject.Find("OnGUIUnlocksText").transform.position;
			P5Unlocked = 1;
			PlayerPrefs.SetInt("Player5UnlockedKey", 1);
			Instantiate(NewCharacterUnlockedUI, new Vector3(OnGUIPos.x, OnGUIPos.y, 0), Quaternion.identity);
		}
		
		//Player 6 Unlock
		if(P6Unlocked == 0 && ChestNoMonsterEscape >= 40){
			Vector3 OnGUIPos = GameObject.Find("OnGUIUnlocksText").transform.position;
			P6Unlocked = 1;
			PlayerPrefs.SetInt("Player6UnlockedKey", 1);
			Instantiate(NewCharacterUnlockedUI, new Vector3(OnGUIPos.x, OnGUIPos.y, 0), Quaternion.identity);
		}
		
		//Stage 2 Unlock
		if(L2Unlocked == 0 && Application.loadedLevelName == "Level01" && KillsInt >= 100){
			Vector3 OnGUIPos = GameObject.Find("OnGUIUnlocksText").transform.position;
			L2Unlocked = 1;
			PlayerPrefs.SetInt("Stage2UnlockedKey", 1);
			Instantiate(NewStageUnlockedUI, new Vector3(OnGUIPos.x, OnGUIPos.y, 0), Quaternion.identity);
		}
		
		//Stage 3 Unlock
		if(L3Unlocked == 0 && Application.loadedLevelName == "Level02" && KillsInt >= 200){
			Vector3 OnGUIPos = GameObject.Find("OnGUIUnlocksText").transform.position;
			L3Unlocked = 1;
			PlayerPrefs.SetInt("Stage3UnlockedKey", 1);
			Instantiate(NewStageUnlockedUI, new Vector3(OnGUIPos.x, OnGUIPos.y, 0), Quaternion.identity);
		}
	}
	
	
	//dPad Control
	private void dPadUp(){
		// The selection moves forward and wraps from 2 to 0; dPadDown moves back and wraps from 0
		// to 2.
		if(GameStatesRef == GameStates.GamePause){
			PauseMenuButtonInt++;
			if(PauseMenuButtonInt > 2){
				PauseMenuButtonInt = 0;
			}
			ButtonAction();
		}
	}
	
	private void dPadDown(){
		if(GameStatesRef == GameStates.GamePause){
			PauseMenuButtonInt--;
			if(PauseMenuButtonInt < 0){
				PauseMenuButtonInt = 2;
			}
			ButtonAction();
		}
	}
	
	private void dPadLeft(){

	}
	
	private void dPadRight(){

	}
	
	//Command List
	private void PadControl(){
		// Only the two vertical axes resting at zero re-arm padReleased.
		if(Input.GetAxis("dpadUp") == 0 && Input.GetAxis("Vertical") == 0){
			padReleased = true;
		}
		
		if(Input.GetAxis("dpadRight") == 1 || Input.GetAxis("Horizontal") == 1 || Input.GetKeyUp(KeyCode.RightArrow)){
			if(padReleased){
				StartCoroutine("DpadControl", "Right");
			}
		}
		
		if(Input.GetAxis("dpadRight") == -1 || Input.GetAxis("Horizontal") <= -0.5f || Input.GetKeyUp(KeyCode.LeftArrow)){
			if(padReleased){
				StartCoroutine("DpadControl", "Left");
			}
		}
		
		// Down input (DownArrow or a negative Vertical) sends "Up", which increments
		// PauseMenuButtonInt; up input sends "Down", which decrements it.
		if(Input.GetAxis("dpadUp") == -1 || Input.GetAxis("Vertical") <= -0.5f || Input.GetKeyUp(KeyCode.DownArrow)){
			if(padReleased){
				StartCoroutine("DpadControl", "Up");
			}
		}
		
		if(Input.GetAxis("dpadUp") == 1 || Input.GetAxis("Vertical") >= 0.5f || Input.GetKeyUp(KeyCode.UpArrow)){
			if(padReleased){
				StartCoroutine("DpadControl", "Down");
			}
		}
	}
	
	//This IEnumerator will delay the dpad input
	IEnumerator DpadControl (string value){
	    // Clearing padReleased before the wait stops later frames from starting more coroutines
	    // until the vertical axes return to zero.
	    padReleased = false;
	    yield return new WaitForSeconds (padDelay);
		
		if(value == "Right"){
		}else if(value == "Left"){
		}else if(value == "Up"){
			if(GameStatesRef == GameStates.GamePause){
				SoundMgr.onDpadButton();
			}
			dPadUp();
		}else if(value == "Down"){
			if(GameStatesRef == GameStates.GamePause){
				SoundMgr.onDpadButton();
			}
			dPadDown();
		}
		StopCoroutine ("DpadControl");
		 
	}
}
