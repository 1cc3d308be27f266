/*
 * Drives the game's front-end menu by showing one screen at a time (title, character select, stage
 * select, options, credits, highscore): it activates that screen's root object, hides the rest,
 * and tracks a highlighted item per screen as an integer index. Update reads confirm and back keys
 * and routes them by CurrentMenuStatesRef. PadControl then turns stick, d-pad and arrow input into
 * delayed DpadControl steps that move the index and call ButtonAction, which restyles the
 * highlighted item. Unlock flags, ranks and volumes come from PlayerPrefs; the chosen character
 * goes to SceneConnector.Instance, the stage to SceneConnector.levelToLoad, and cursor memory and
 * audio go through SoundManager. Awake must find every object before Start hides the menus.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour {

	public int CurrentPlayer;
	/// <summary>
	/// Head images for the stage rank display. RankUpdate uses element 0 when a stage has no rank
	/// and element saved-head-index + 1 otherwise, so the array needs one more entry than the
	/// highest stored head index.
	/// </summary>
	public Sprite[] PlayerHeads;
	
	/// <summary>
	/// Cleared by DpadControl when a step starts and set again by PadControl once all four axes
	/// rest at zero; several move branches in PadControl check it so a push yields a step rather
	/// than one per frame.
	/// </summary>
	private bool padReleased = true;
	private SpriteRenderer L1SR;
	private SpriteRenderer L2SR;
	private SpriteRenderer L3SR;
	/// <summary>
	/// Screens the menu can show. CurrentMenuStatesRef holds the active one, and Update,
	/// ButtonAction and every d-pad handler branch on it.
	/// </summary>
	public enum CurrentMenuStates {TitleMenuState, CharacterSelectState, StageSelectState, CreditsMenuState, OptionsMenuState, HighscoreMenuState};
	//Menues
	private GameObject TitleMenu;
	private GameObject CharacterSelect;
	private GameObject StageSelect;
	private GameObject CreditsMenu;
	private GameObject OptionsMenu;
	private GameObject HighscoreMenu;
	private GameObject okButtonStageSelect;
	private GameObject okButtonCharacterSelect;
	private GameObject okButtonClearData;
	//Titlebuttons
	private TextMesh StartGameButton;
	private TextMesh OptionsButton;
	private TextMesh CreditsButton;
	private TextMesh HighscoreButton;
	//OptionsButton
	private TextMesh MusicVolumeButton;
	private TextMesh MusicVolumeValue;
	private TextMesh SFXVolumeButton;
	private TextMesh SFXVolumeValue;
	private TextMesh ClearDataButton;
	private TextMesh ClearDataButtonNo;
	private TextMesh ClearDataButtonYes;
	private float MusicValueFloat;
	private float SFXValueFloat;
	//HighscoreMenu
	private TextMesh RankTextStage1;
	private TextMesh RankTextStage2;
	private TextMesh RankTextStage3;
	//Character Select
	private GameObject Player1;
	private GameObject Player2;
	private GameObject Player3;
	private GameObject Player4;
	private GameObject Player5;
	private GameObject Player6;
	private TextMesh Player1Text;
	private TextMesh Player2Text;
	private TextMesh Player3Text;
	private TextMesh Player4Text;
	private TextMesh Player5Text;
	private TextMesh Player6Text;
	private Animator Player1Anim;
	private Animator Player2Anim;
	private Animator Player3Anim;
	private Animator Player4Anim;
	private Animator Player5Anim;
	private Animator Player6Anim;
	private TextMesh HealthValue;
	private TextMesh ChestValue;
	private TextMesh PowerValue;
	private TextMesh SlowMoValue;
	private TextMesh TotalChestsText;
	//StageSelect
	private GameObject StageOne;
	private GameObject StageTwo;
	private GameObject StageThree;
	//PlayerRequirements
	private TextMesh basicTextStageSelect;
	private TextMesh basicTextCharacterSelect;
	//Intergers
	private int TitleMenuButtonInt;
	private int CharacterSelectButtonInt;
	private int StageSelectButtonInt;
	private int OptionsMenuButtonInt;
	/// <summary>
	/// Choice in the clear-data confirmation, 0 for No and 1 for Yes. It is only moved and styled
	/// while OptionsMenuButtonInt is 2, and confirm deletes data only when it is 1.
	/// </summary>
	private int ClearDataButtonInt;
	
	/// <summary>
	/// One-based id of the highlighted character, or 0 when that character is locked; 0 makes
	/// confirm in character select do nothing. Highlighting the third character while it is
	/// unlocked stores 3.
	/// </summary>
	private int playerSelected;
	/// <summary>
	/// One-based stage id, or 0 when the highlighted stage is locked. Confirm adds 3 to it to get
	/// the scene index, so stage 1 leads to 4.
	/// </summary>
	private int stageSelected;
	private SoundManager SoundMgr;
	private HighscoreMenu HighMenu;
	/// <summary>
	/// Zero-based cursor positions remembered between visits. They are read from SoundMgr in Start,
	/// used as the starting index when a selection screen opens, and handed back to SoundMgr when a
	/// stage is confirmed. A locked highlight resets them to 0.
	/// </summary>
	private int LastCharacterState;
	private int LastStageSelect;

	/// <summary>
	/// Set once a character is confirmed and the delayed switch to stage select is pending. It
	/// blocks further confirms and left/right moves in character select until a back press clears
	/// it.
	/// </summary>
	private bool PlayerIsChoosen;

	//Inspector
	public CurrentMenuStates CurrentMenuStatesRef;




	/// <summary>
	/// Seconds DpadControl waits before applying a move: 0.27 for menu navigation, 0.05 for the
	/// volume rows so that a held direction changes volume faster. Each screen switch and most
	/// highlight methods reset it.
	/// </summary>
	private float padDelay = 0.27f;
	
	
	/// <summary>
	/// GameObject.Find only returns active objects, so every menu root and child looked up here
	/// must be active in the scene when Awake runs; Start hides them afterwards. A renamed or
	/// missing scene object leaves Find returning null, and the chained GetComponent call then
	/// throws.
	/// </summary>
	void Awake() {
		
		
		SoundMgr = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		TitleMenu = GameObject.Find("TitleMenu");
		CharacterSelect = GameObject.Find("CharacterSelect");
		StageSelect = GameObject.Find("StageSelect");
		CreditsMenu = GameObject.Find("CreditsMenu");
		OptionsMenu = GameObject.Find("OptionsMenu");
		HighscoreMenu = GameObject.Find("HighscoreMenu");
		
		RankTextStage1 = GameObject.Find("RankStage1").GetComponent<TextMesh>();
		RankTextStage2 = GameObject.Find("RankStage2").GetComponent<TextMesh>();
		RankTextStage3 = GameObject.Find("RankStage3").GetComponent<TextMesh>();
		
		basicTextStageSelect = GameObject.Find("basicmessagestageselctText").GetComponent<TextMesh>();
		basicTextCharacterSelect = GameObject.Find("basicmessagecharacterselectText").GetComponent<TextMesh>();
		okButtonCharacterSelect = GameObject.Find("okButtonChar");
		okButtonStageSelect = GameObject.Find("okButtonStage");
		
		StartGameButton = GameObject.Find("StartTextButton").GetComponent<TextMesh>();
		OptionsButton = GameObject.Find("OptionsTextButton").GetComponent<TextMesh>();
		CreditsButton = GameObject.Find("CreditsTextButton").GetComponent<TextMesh>();
		HighscoreButton = GameObject.Find("HighscoreTextButton").GetComponent<TextMesh>();

		StageOne = GameObject.Find("Stage1");
		StageTwo = GameObject.Find("Stage2");
		StageThree = GameObject.Find("Stage3");
		
		Player1 = GameObject.Find("Player_1");
		Player1Anim  = Player1.GetComponent<Animator>();
		Player2 = GameObject.Find("Player_2");
		Player2Anim  = Player2.GetComponent<Animator>();
		Player3 = GameObject.Find("Player_3");
		Player3Anim  = Player3.GetComponent<Animator>();
		Player4 = GameObject.Find("Player_4");
		Player4Anim  = Player4.GetComponent<Animator>();
		Player5 = GameObject.Find("Player_5");
		Player5Anim  = Player5.GetComponent<Animator>();
		Player6 = GameObject.Find("Player_6");
		Player6Anim  = Player6.GetComponent<Animator>();
		
		Player1Text = GameObject.Find("NameText_1").GetComponent<TextMesh>();
		Player2Text = GameObject.Find("NameText_2").GetComponent<TextMesh>();
		Player3Text = GameObject.Find("NameText_3").GetComponent<TextMesh>();
		Player4Text = GameObject.Find("NameText_4").GetComponent<TextMesh>();
		Player5Text = GameObject.Find("NameText_5").GetComponent<TextMesh>();
		Player6Text = GameObject.Find("NameText_6").GetComponent<TextMesh>();
		
		// The working volume values start from SoundMgr's current volumes. The sliders edit these
		// float fields, and the back press from options saves them to PlayerPrefs.
		MusicValueFloat = SoundMgr.Music_Volume;
		SFXValueFloat = SoundMgr.SFX_Volume;
		okButtonClearData = GameObject.Find("okButtonOptions");
		MusicVolumeButton = GameObject.Find("MusicVolumeText").GetComponent<TextMesh>();
		MusicVolumeValue = GameObject.Find("MusicValueText").GetComponent<TextMesh>();
		SFXVolumeButton = GameObject.Find("SFXVolumeText").GetComponent<TextMesh>();
		SFXVolumeValue = GameObject.Find("SFXValueText").GetComponent<TextMesh>();
		ClearDataButton = GameObject.Find("ClearDataText").GetComponent<TextMesh>();
		ClearDataButtonNo = GameObject.Find("NoText").GetComponent<TextMesh>();
		ClearDataButtonYes = GameObject.Find("YesText").GetComponent<TextMesh>();

		HealthValue = GameObject.Find("HealthValue").GetComponent<TextMesh>();
		ChestValue = GameObject.Find("ChestValue").GetComponent<TextMesh>();
		PowerValue = GameObject.Find("PowerValue").GetComponent<TextMesh>();
		SlowMoValue = GameObject.Find("SlowMoValue").GetComponent<TextMesh>();
		TotalChestsText = GameObject.Find("TotalChestsText").GetComponent<TextMesh>();
		
		
		L1SR = GameObject.Find("HeadTemplateL1").GetComponent<SpriteRenderer>();
		L2SR = GameObject.Find("HeadTemplateL2").GetComponent<SpriteRenderer>();
		L3SR = GameObject.Find("HeadTemplateL3").GetComponent<SpriteRenderer>();
		
		// This is the same scene object as the HighscoreMenu field, looked up for its
		// HighscoreMenu component so onHighscoreMenu can ask it to refresh scores.
		HighMenu = GameObject.Find("HighscoreMenu").GetComponent<HighscoreMenu>();
	}
	
	
	// Use this for initialization
	void Start () {
		// The cursor memory is kept on SoundMgr. The stage confirm in Update writes it back there
		// before the scene changes.
		LastCharacterState = SoundMgr.lastPlayerSelected;
		LastStageSelect = SoundMgr.lastStageSelected;

		CurrentMenuStatesRef = CurrentMenuStates.TitleMenuState;

		//SetDialText
		basicTextCharacterSelect.text = string.Empty;
		basicTextStageSelect.text = string.Empty;
		//SetMenu
		TitleMenu.SetActive (false);
		// Every menu root is hidden here, after Awake has already cached them. Only the title menu
		// is shown again below.
		CharacterSelect.SetActive (false);
		StageSelect.SetActive (false);
		OptionsMenu.SetActive(false);
		CreditsMenu.SetActive(false);
		HighscoreMenu.SetActive(false);
		//Sets
		TotalChestsText.text = "Total Chests: " + PlayerPrefs.GetInt("TotalChestsKey");
		
		// The state was set to the title just above, so this branch runs on every start: the title
		// menu appears and background track 0 plays.
		if (CurrentMenuStatesRef == CurrentMenuStates.TitleMenuState ) {
			TitleMenu.SetActive (true);
			SoundMgr.PlayBackgroundMusic(0);
		}
		
		// RankUpdate fills the stage rank texts and head sprites from saved data. ButtonAction
		// then bolds the title item indexed by TitleMenuButtonInt, which is 0 (start) on a fresh
		// component.
		RankUpdate ();
		ButtonAction ();
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so only characters saved as unlocked get
		// their names here. Locked ones keep the scene text until they are highlighted, when their
		// select method writes ???.
		if(PlayerPrefs.GetInt("Player2UnlockedKey") == 1 ) {
			Player2Text.text = "Toka";
		}
		if(PlayerPrefs.GetInt("Player3UnlockedKey") == 1 ) {
			Player3Text.text = "Headrob";
		}
		if(PlayerPrefs.GetInt("Player4UnlockedKey") == 1 ) {
			Player4Text.text = "Toto";
		}
		if(PlayerPrefs.GetInt("Player5UnlockedKey") == 1 ) {
			Player5Text.text = "Ratad";
		}
		if(PlayerPrefs.GetInt("Player6UnlockedKey") == 1 ) {
			Player6Text.text = "Rakot";
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Confirm and back act on key release (GetKeyUp), so one press fires once however long it
		// is held. Back is only checked when no confirm key was released this frame.
		if( Input.GetKeyUp(KeyCode.JoystickButton0) || Input.GetKeyUp(KeyCode.Return) ) {
			if( CurrentMenuStatesRef == CurrentMenuStates.TitleMenuState ) {
				// The title index picks which screen to open. Opening it changes
				// CurrentMenuStatesRef, so the ButtonAction call below highlights the current item
				// of the new screen, not a title item.
				if(TitleMenuButtonInt == 0) { //StartGame
					onCharacterSelectMenu();
				} else if (TitleMenuButtonInt == 1) { //Options
					onOptionsMenu();
				} else if (TitleMenuButtonInt == 2) { //Credits
					onCreditsMenu();
				} else if (TitleMenuButtonInt == 3) { //Highscore
					onHighscoreMenu();
				}
				ButtonAction();
				SoundMgr.onButtonSFX();
			} else if ( CurrentMenuStatesRef == CurrentMenuStates.CharacterSelectState) {
				// Confirming needs an unlocked highlight (playerSelected not 0). The switch to
				// stage select waits SoundMgr.delay seconds via Invoke; meanwhile PlayerIsChoosen
				// blocks another confirm, and ButtonAction re-applies the current character
				// highlight.
				if(playerSelected != 0 && PlayerIsChoosen == false) {
					PlayerIsChoosen = true;
					SoundMgr.onCharacterSelectSFX();
					Invoke("onStageSelectMenu", SoundMgr.delay);
					ButtonAction ();
				}
			} else if ( CurrentMenuStatesRef == CurrentMenuStates.StageSelectState ) {
				if(stageSelected != 0 ) {
					SoundMgr.onButtonSFX();
					// The cursor positions are handed to SoundMgr before the scene changes; Start
					// reads them from there.
					SoundMgr.lastPlayerSelected = LastCharacterState;
					SoundMgr.lastStageSelected = LastStageSelect;
					// The scene index is the one-based stage plus 3, so stage 1 gives 4 and stage
					// 3 gives 6. The Loading scene is then loaded with this value already set on
					// SceneConnector.
					SceneConnector.levelToLoad = stageSelected + 3;
					
					Application.LoadLevel("Loading");
				}
			} else if ( CurrentMenuStatesRef == CurrentMenuStates.OptionsMenuState && OptionsMenuButtonInt == 2 && ClearDataButtonInt == 1) {
				// This runs only with the options cursor on the clear-data row (2) and Yes (1)
				// chosen. It wipes all PlayerPrefs, sets the SFX and music sources to 0.8 and 0.4,
				// and reloads the current scene so Awake and Start run again against the emptied
				// store.
				PlayerPrefs.DeleteAll();
				SoundMgr.SFX_Aduio.volume = 0.8f;
				SoundMgr.Music_Audio1.volume = 0.4f;
				Application.LoadLevel(Application.loadedLevel);
				
			}
		} else if( Input.GetKeyUp(KeyCode.JoystickButton1) || Input.GetKeyUp(KeyCode.Backspace)) {
			// Back from each sub-screen sets TitleMenuButtonInt to the item that opened it
			// (options 1, credits 2, highscore 3) so the cursor lands there. ButtonAction runs
			// after onTitleMenu, so the state is already the title when it restyles.
			if( CurrentMenuStatesRef == CurrentMenuStates.OptionsMenuState) {
				PlayerIsChoosen = false;
				TitleMenuButtonInt = 1;
				SoundMgr.onButtonSFX();
				// Slider edits reach PlayerPrefs only here, when leaving options.
				PlayerPrefs.SetFloat ("Music_Volume", MusicValueFloat); 
				PlayerPrefs.SetFloat ("SFX_Volume", SFXValueFloat);
				onTitleMenu();
				ButtonAction ();
			} else if( CurrentMenuStatesRef == CurrentMenuStates.CreditsMenuState) {
				PlayerIsChoosen = false;
				TitleMenuButtonInt = 2;
				SoundMgr.onButtonSFX();
				onTitleMenu();
				ButtonAction ();
			} else if( CurrentMenuStatesRef == CurrentMenuStates.CharacterSelectState) {
				// Cancels a pending switch to stage select when back is pressed during the confirm
				// delay. Without this, the menu would jump to stage select after the title is
				// already shown.
				CancelInvoke("onStageSelectMenu");
				PlayerIsChoosen = false;
				SoundMgr.onButtonSFX();
				onTitleMenu();
				ButtonAction ();
			} else if( CurrentMenuStatesRef == CurrentMenuStates.StageSelectState) {
				PlayerIsChoosen = false;
				CharacterSelectButtonInt = (playerSelected-1);
				SoundMgr.onButtonSFX();
				onCharacterSelectMenu();
				ButtonAction ();
			} else if( CurrentMenuStatesRef == CurrentMenuStates.HighscoreMenuState) {
				PlayerIsChoosen = false;
				TitleMenuButtonInt = 3;
				SoundMgr.onButtonSFX();
				onTitleMenu();
				ButtonAction ();
			}
		}
		// Directional input is processed every frame after the confirm and back checks, including
		// the frame in which a screen changed.
		PadControl ();
	}
	
	/*  
	 *  Buttonaction
	 *  */
	void onStartGame() {
		// Title highlight method: the chosen item becomes bold at size 115 and the other three
		// plain at 100. onOptions, onCredits and onHighscore follow the same pattern for their own
		// item.
		padDelay = 0.27f;
		StartGameButton.fontStyle = FontStyle.Bold;
		StartGameButton.fontSize = 115;
		OptionsButton.fontStyle = FontStyle.Normal;
		OptionsButton.fontSize = 100;
		CreditsButton.fontStyle = FontStyle.Normal;
		CreditsButton.fontSize = 100;
		HighscoreButton.fontStyle = FontStyle.Normal;
		HighscoreButton.fontSize = 100;
	}
	
	void onOptions() {
		padDelay = 0.27f;
		StartGameButton.fontStyle = FontStyle.Normal;
		StartGameButton.fontSize = 100;
		OptionsButton.fontStyle = FontStyle.Bold;
		OptionsButton.fontSize = 115;
		CreditsButton.fontStyle = FontStyle.Normal;
		CreditsButton.fontSize = 100;
		HighscoreButton.fontStyle = FontStyle.Normal;
		HighscoreButton.fontSize = 100;
	}
	
	void onCredits() {
		padDelay = 0.27f;
		StartGameButton.fontStyle = FontStyle.Normal;
		StartGameButton.fontSize = 100;
		OptionsButton.fontStyle = FontStyle.Normal;
		OptionsButton.fontSize = 100;
		CreditsButton.fontStyle = FontStyle.Bold;
		CreditsButton.fontSize = 115;
		HighscoreButton.fontStyle = FontStyle.Normal;
		HighscoreButton.fontSize = 100;
	}
	void onHighscore() {
		padDelay = 0.27f;
		StartGameButton.fontStyle = FontStyle.Normal;
		StartGameButton.fontSize = 100;
		OptionsButton.fontStyle = FontStyle.Normal;
		OptionsButton.fontSize = 100;
		CreditsButton.fontStyle = FontStyle.Normal;
		CreditsButton.fontSize = 100;
		HighscoreButton.fontStyle = FontStyle.Bold;
		HighscoreButton.fontSize = 115;
	}
	/*  
	 *  Screen Control
	 *  */
	void onTitleMenu() {
		// Shows only the title root and switches to background track 0. It does not restyle the
		// title items; its callers run ButtonAction after it.
		padDelay = 0.27f;
		CurrentMenuStatesRef = CurrentMenuStates.TitleMenuState;
		
		//SetMenu
		HighscoreMenu.SetActive(false);
		CharacterSelect.SetActive(false);
		StageSelect.SetActive(false);
		OptionsMenu.SetActive(false);
		CreditsMenu.SetActive(false);
		
		//Settitelmenuactive
		SoundMgr.PlayBackgroundMusic(0);
		TitleMenu.SetActive(true);
		Debug.Log("Titlemenu");
	}
	
	void onOptionsMenu () {
		padDelay = 0.27f;
		CurrentMenuStatesRef = CurrentMenuStates.OptionsMenuState;
		
		TitleMenu.SetActive(false);
		HighscoreMenu.SetActive(false);
		CharacterSelect.SetActive (false);
		StageSelect.SetActive (false);
		CreditsMenu.SetActive(false);
		OptionsMenu.SetActive(true);
		
		// The volume labels are refreshed on entry. Each float is scaled to percent and rounded,
		// so 0.4 shows as 40 %.
		MusicVolumeValue.text = (Mathf.RoundToInt(MusicValueFloat*100)).ToString() +" %";
		SFXVolumeValue.text = (Mathf.RoundToInt(SFXValueFloat*100)).ToString() +" %";
	}
	
	void onCreditsMenu () {
		padDelay = 0.27f;
		CurrentMenuStatesRef = CurrentMenuStates.CreditsMenuState;
		HighscoreMenu.SetActive(false);
		TitleMenu.SetActive(false);
		CharacterSelect.SetActive (false);
		StageSelect.SetActive (false);
		OptionsMenu.SetActive(false);
		CreditsMenu.SetActive(true);
	}
	
	void onHighscoreMenu () {
		// Unlike the other screens, the highscore screen plays background track 1 and asks the
		// HighscoreMenu component to refresh its scores each time it opens.
		padDelay = 0.27f;
		CurrentMenuStatesRef = CurrentMenuStates.HighscoreMenuState;
		TitleMenu.SetActive(false);
		CharacterSelect.SetActive (false);
		StageSelect.SetActive (false);
		OptionsMenu.SetActive(false);
		CreditsMenu.SetActive(false);
		HighscoreMenu.SetActive(true);
		SoundMgr.PlayBackgroundMusic(1);
		HighMenu.ScoreUpdate();
	}
	
	void onCharacterSelectMenu () {
		padDelay = 0.27f;
		CurrentMenuStatesRef = CurrentMenuStates.CharacterSelectState;
		// The cursor starts at the remembered character. The highlight itself is applied by the
		// caller's ButtonAction, not here.
		CharacterSelectButtonInt = LastCharacterState;
		
		HighscoreMenu.SetActive(false);
		TitleMenu.SetActive(false);
		StageSelect.SetActive (false);
		OptionsMenu.SetActive(false);
		CreditsMenu.SetActive(false);
		CharacterSelect.SetActive (true);
	}
	
	void onStageSelectMenu () {
		padDelay = 0.27f;
		CurrentMenuStatesRef = CurrentMenuStates.StageSelectState;
		// This is called directly from the back press or through Invoke after a character confirm.
		// It calls ButtonAction itself because the Invoke path has no caller to do so.
		StageSelectButtonInt = LastStageSelect;
		
		HighscoreMenu.SetActive(false);
		TitleMenu.SetActive(false);
		CharacterSelect.SetActive (false);
		OptionsMenu.SetActive(false);
		CreditsMenu.SetActive(false);
		
		StageSelect.SetActive (true);
		ButtonAction();
	}
	
	void onMusicVolumeSelect() {
		// The volume rows use the 0.05 s step delay so that holding left or right changes volume
		// quickly. The row label and its value text are both bolded, and the clear-data
		// confirmation button is hidden.
		padDelay = 0.05f;
		MusicVolumeButton.fontStyle = FontStyle.Bold;
		MusicVolumeValue.fontStyle = FontStyle.Bold;
		MusicVolumeButton.fontSize = 115;
		MusicVolumeValue.fontSize = 115;
		SFXVolumeButton.fontStyle = FontStyle.Normal;
		SFXVolumeValue.fontStyle = FontStyle.Normal;
		SFXVolumeButton.fontSize = 100;
		SFXVolumeValue.fontSize = 100;
		ClearDataButton.fontStyle = FontStyle.Normal;
		ClearDataButtonNo.fontStyle = FontStyle.Normal;
		ClearDataButtonYes.fontStyle = FontStyle.Normal;
		ClearDataButton.fontSize = 100;
		ClearDataButtonNo.fontSize = 100;
		ClearDataButtonYes.fontSize = 100;
		okButtonClearData.SetActive(false);
	}
	/// <summary>
	/// The music steps do no bounds check of their own; dPadLeft and dPadRight only call them while
	/// the value is above 0.01 or below 0.99. Each step sets the live source volume and the label,
	/// so 0.50 minus 0.01 gives 0.49, shown as 49 %.
	/// </summary>
	void ChangeMusicValueNegative() {
		MusicValueFloat -= 0.01f;
		SoundMgr.Music_Audio1.volume = MusicValueFloat;
		MusicVolumeValue.text = (Mathf.RoundToInt(MusicValueFloat*100)).ToString() +" %";
	}
	
	void ChangeMusicValuePositiv() {
		MusicValueFloat += 0.01f;
		SoundMgr.Music_Audio1.volume = MusicValueFloat;
		MusicVolumeValue.text = (Mathf.RoundToInt(MusicValueFloat*100)).ToString() +" %";	
	}
	
	
	
	/// <summary>
	/// The SFX steps add their own guard on top of the 0.01 limit in dPadLeft and the 0.99 limit in
	/// dPadRight. The label is refreshed even when the guard skips the change.
	/// </summary>
	void ChangeSFXValueNegative() {
		if ( SFXValueFloat >= 0.0f ) {
			SFXValueFloat -= 0.01f;
			SoundMgr.SFX_Aduio.volume = SFXValueFloat;
		}
		SFXVolumeValue.text = (Mathf.RoundToInt(SFXValueFloat*100)).ToString() +" %";
	}
	
	void ChangeSFXValuePositiv() {
		if ( SFXValueFloat <= 1.0f ) {
			SFXValueFloat += 0.01f;
			SoundMgr.SFX_Aduio.volume = SFXValueFloat;
		}
		SFXVolumeValue.text = (Mathf.RoundToInt(SFXValueFloat*100)).ToString() +" %";
	}
	
	/// <summary>
	/// Same as onMusicVolumeSelect, with the SFX row bolded instead.
	/// </summary>
	void onSFXVolumeSelect() {
		padDelay = 0.05f;
		MusicVolumeButton.fontStyle = FontStyle.Normal;
		MusicVolumeValue.fontStyle = FontStyle.Normal;
		MusicVolumeButton.fontSize = 100;
		MusicVolumeValue.fontSize = 100;
		SFXVolumeButton.fontStyle = FontStyle.Bold;
		SFXVolumeValue.fontStyle = FontStyle.Bold;
		SFXVolumeButton.fontSize = 115;
		SFXVolumeValue.fontSize = 115;
		ClearDataButton.fontStyle = FontStyle.Normal;
		ClearDataButtonNo.fontStyle = FontStyle.Normal;
		ClearDataButtonYes.fontStyle = FontStyle.Normal;
		ClearDataButton.fontSize = 100;
		ClearDataButtonNo.fontSize = 100;
		ClearDataButtonYes.fontSize = 100;
		okButtonClearData.SetActive(false);
	}
	
	/// <summary>
	/// Highlights the clear-data row with neither No nor Yes bolded. ButtonAction calls
	/// onClearDataNo or onClearDataYes straight after, so this styling of No and Yes is replaced
	/// within the same call.
	/// </summary>
	void onClearDataSelect() {
		padDelay = 0.27f;
		MusicVolumeButton.fontStyle = FontStyle.Normal;
		MusicVolumeValue.fontStyle = FontStyle.Normal;
		MusicVolumeButton.fontSize = 100;
		MusicVolumeValue.fontSize = 100;
		SFXVolumeButton.fontStyle = FontStyle.Normal;
		SFXVolumeValue.fontStyle = FontStyle.Normal;
		SFXVolumeButton.fontSize = 100;
		SFXVolumeValue.fontSize = 100;
		ClearDataButton.fontStyle = FontStyle.Bold;
		ClearDataButtonNo.fontStyle = FontStyle.Normal;
		ClearDataButtonYes.fontStyle = FontStyle.Normal;
		ClearDataButton.fontSize = 115;
		ClearDataButtonNo.fontSize = 100;
		ClearDataButtonYes.fontSize = 100;
		okButtonClearData.SetActive(false);
	}
	
	/// <summary>
	/// Marks No as the active choice; the OK button stays hidden.
	/// </summary>
	void onClearDataNo() {
		padDelay = 0.27f;
		MusicVolumeButton.fontStyle = FontStyle.Normal;
		MusicVolumeValue.fontStyle = FontStyle.Normal;
		MusicVolumeButton.fontSize = 100;
		MusicVolumeValue.fontSize = 100;
		SFXVolumeButton.fontStyle = FontStyle.Normal;
		SFXVolumeValue.fontStyle = FontStyle.Normal;
		SFXVolumeButton.fontSize = 100;
		SFXVolumeValue.fontSize = 100;
		ClearDataButton.fontStyle = FontStyle.Bold;
		ClearDataButtonNo.fontStyle = FontStyle.Bold;
		ClearDataButtonYes.fontStyle = FontStyle.Normal;
		ClearDataButton.fontSize = 115;
		ClearDataButtonNo.fontSize = 115;
		ClearDataButtonYes.fontSize = 100;
		okButtonClearData.SetActive(false);
	}
	
	/// <summary>
	/// Only the Yes state shows okButtonClearData, signalling that a confirm press will wipe saved
	/// data.
	/// </summary>
	void onClearDataYes() {
		padDelay = 0.27f;
		MusicVolumeButton.fontStyle = FontStyle.Normal;
		MusicVolumeValue.fontStyle = FontStyle.Normal;
		MusicVolumeButton.fontSize = 100;
		MusicVolumeValue.fontSize = 100;
		SFXVolumeButton.fontStyle = FontStyle.Normal;
		SFXVolumeValue.fontStyle = FontStyle.Normal;
		SFXVolumeButton.fontSize = 100;
		SFXVolumeValue.fontSize = 100;
		ClearDataButton.fontStyle = FontStyle.Bold;
		ClearDataButtonNo.fontStyle = FontStyle.Normal;
		ClearDataButtonYes.fontStyle = FontStyle.Bold;
		ClearDataButton.fontSize = 115;
		ClearDataButtonNo.fontSize = 100;
		ClearDataButtonYes.fontSize = 115;
		okButtonClearData.SetActive(true);
	}
	
	/// <summary>
	/// The first character has no unlock check, so it can always be chosen. playerSelected is
	/// one-based, while LastCharacterState and SceneConnector.Instance.SelectedPlayer are
	/// zero-based, so here they are 1, 0 and 0.
	/// </summary>
	void onPlayer1Selected() {
		basicTextCharacterSelect.text = string.Empty;
		Player1Text.text = "Hotbi";
		playerSelected = 1;
		LastCharacterState = 0;
		SceneConnector.Instance.SelectedPlayer = 0;
		
		okButtonCharacterSelect.SetActive(true);
		
		HealthValue.text = "100";
		ChestValue.text = "1x";
		PowerValue.text = "100";
		SlowMoValue.text = "No";
		
		// The highlighted character is scaled to 2.4 and the rest to 2.0, and only its Animator
		// gets selected = true. Every character method repeats this for its own slot, whether or
		// not the character is unlocked.
		Player1.transform.localScale = new Vector3 (2.4f,2.4f,1.0f);
		Player2.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player3.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player4.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player5.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player6.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		
		Player1Anim.SetBool("selected", true);
		Player2Anim.SetBool("selected", false);
		Player3Anim.SetBool("selected", false);
		Player4Anim.SetBool("selected", false);
		Player5Anim.SetBool("selected", false);
		Player6Anim.SetBool("selected", false);
	}
	
	void onPlayer2Selected() {
		// Locked characters can still be highlighted: the name becomes ???, the unlock hint is
		// shown, the OK button is hidden, and playerSelected goes to 0 so confirm is ignored.
		// LastCharacterState and SelectedPlayer fall back to 0. A saved flag other than 0 or 1
		// matches neither branch and leaves the previous texts in place.
		if(PlayerPrefs.GetInt("Player2UnlockedKey") == 1 ) {
			basicTextCharacterSelect.text = string.Empty;
			Player2Text.text = "Toka";
			playerSelected = 2;
			LastCharacterState = 1;
			SceneConnector.Instance.SelectedPlayer = 1;
			
			okButtonCharacterSelect.SetActive(true);
			
			HealthValue.text = "125";
			ChestValue.text = "2x";
			PowerValue.text = "100";
			SlowMoValue.text = "Yes";
			
		} else if (PlayerPrefs.GetInt("Player2UnlockedKey") == 0 ) {
			Player2Text.text = "???";
			basicTextCharacterSelect.text = "Locked! Collect 20 chests in one round.";
			playerSelected = 0;
			LastCharacterState = 0;
			SceneConnector.Instance.SelectedPlayer = 0;
			okButtonCharacterSelect.SetActive(false);
			
			HealthValue.text = "???";
			ChestValue.text = "???";
			PowerValue.text = "???";
			SlowMoValue.text = "???";
		}
		
		Player1.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player2.transform.localScale = new Vector3 (2.4f,2.4f,1.0f);
		Player3.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player4.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player5.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player6.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		
		Player1Anim.SetBool("selected", false);
		Player2Anim.SetBool("selected", true);
		Player3Anim.SetBool("selected", false);
		Player4Anim.SetBool("selected", false);
		Player5Anim.SetBool("selected", false);
		Player6Anim.SetBool("selected", false);
	}
	
	void onPlayer3Selected() {
		// Same pattern as onPlayer2Selected for the third slot, with its own unlock key, hint and
		// stat texts; playerSelected becomes 3 and the zero-based values 2.
		if(PlayerPrefs.GetInt("Player3UnlockedKey") == 1 ) {
			okButtonCharacterSelect.SetActive(true);
			basicTextCharacterSelect.text = string.Empty;
			Player3Text.text = "Headrob";
			playerSelected = 3;
			LastCharacterState = 2;
			SceneConnector.Instance.SelectedPlayer = 2;
			
			HealthValue.text = "100";
			ChestValue.text = "1x";
			PowerValue.text = "400";
			SlowMoValue.text = "Yes";
			
		} else if (PlayerPrefs.GetInt("Player3UnlockedKey") == 0 ) {
			okButtonCharacterSelect.SetActive(false);
			Player3Text.text = "???";
			basicTextCharacterSelect.text = "Locked! Collect 40 chests in one round.";
			playerSelected = 0;
			LastCharacterState = 0;
			SceneConnector.Instance.SelectedPlayer = 0;
			
			HealthValue.text = "???";
			ChestValue.text = "???";
			PowerValue.text = "???";
			SlowMoValue.text = "???";
		}
		Player1.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player2.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player3.transform.localScale = new Vector3 (2.4f,2.4f,1.0f);
		Player4.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player5.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player6.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		
		Player1Anim.SetBool("selected", false);
		Player2Anim.SetBool("selected", false);
		Player3Anim.SetBool("selected", true);
		Player4Anim.SetBool("selected", false);
		Player5Anim.SetBool("selected", false);
		Player6Anim.SetBool("selected", false);
	}
	
	void onPlayer4Selected() {
		// Fourth slot: unlocked gives playerSelected 4 and zero-based index 3; locked follows the
		// same fallback to 0.
		if(PlayerPrefs.GetInt("Player4UnlockedKey") == 1 ) {
			Player4Text.text = "Toto";
			okButtonCharacterSelect.SetActive(true);
			basicTextCharacterSelect.text = string.Empty;
			playerSelected = 4;
			LastCharacterState = 3;
			SceneConnector.Instance.SelectedPlayer = 3;
			
			HealthValue.text = "125";
			ChestValue.text = "2x";
			PowerValue.text = "200";
			SlowMoValue.text = "No";
			
		} else if (PlayerPrefs.GetInt("Player4UnlockedKey") == 0 ) {
			Player4Text.text = "???";
			okButtonCharacterSelect.SetActive(false);
			basicTextCharacterSelect.text = "Locked! Collect 1000 chests all time.";
			playerSelected = 0;
			LastCharacterState = 0;
			SceneConnector.Instance.SelectedPlayer = 0;
			
			HealthValue.text = "???";
			ChestValue.text = "???";
			PowerValue.text = "???";
			SlowMoValue.text = "???";
		}
		Player1.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player2.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player3.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player4.transform.localScale = new Vector3 (2.4f,2.4f,1.0f);
		Player5.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player6.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		
		Player1Anim.SetBool("selected", false);
		Player2Anim.SetBool("selected", false);
		Player3Anim.SetBool("selected", false);
		Player4Anim.SetBool("selected", true);
		Player5Anim.SetBool("selected", false);
		Player6Anim.SetBool("selected", false);
	}
	
	void onPlayer5Selected() {
		// Fifth slot: unlocked gives playerSelected 5 and zero-based index 4.
		if(PlayerPrefs.GetInt("Player5UnlockedKey") == 1 ) {
			Player5Text.text = "Ratad";
			okButtonCharacterSelect.SetActive(true);
			basicTextCharacterSelect.text = string.Empty;
			playerSelected = 5;
			LastCharacterState = 4;
			SceneConnector.Instance.SelectedPlayer = 4;
			
			HealthValue.text = "100";
			ChestValue.text = "1x";
			PowerValue.text = "400";
			SlowMoValue.text = "No";
			
		} else if (PlayerPrefs.GetInt("Player5UnlockedKey") == 0 ) {
			Player5Text.text = "???";
			okButtonCharacterSelect.SetActive(false);
			basicTextCharacterSelect.text = "Locked! Collect 20 chests and let no monster escape in one round.";
			playerSelected = 0;
			LastCharacterState = 0;
			SceneConnector.Instance.SelectedPlayer = 0;
			
			HealthValue.text = "???";
			ChestValue.text = "???";
			PowerValue.text = "???";
			SlowMoValue.text = "???";
		}
		Player1.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player2.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player3.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player4.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player5.transform.localScale = new Vector3 (2.4f,2.4f,1.0f);
		Player6.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		
		Player1Anim.SetBool("selected", false);
		Player2Anim.SetBool("selected", false);
		Player3Anim.SetBool("selected", false);
		Player4Anim.SetBool("selected", false);
		Player5Anim.SetBool("selected", true);
		Player6Anim.SetBool("selected", false);
	}
	
	void onPlayer6Selected() {
		// Sixth slot: unlocked gives playerSelected 6 and zero-based index 5, the upper end of the
		// 0 to 5 character cursor.
		if(PlayerPrefs.GetInt("Player6UnlockedKey") == 1 ) {
			Player6Text.text = "Rakot";
			okButtonCharacterSelect.SetActive(true);
			basicTextCharacterSelect.text = string.Empty;
			playerSelected = 6;
			LastCharacterState = 5;
			SceneConnector.Instance.SelectedPlayer = 5;
			
			HealthValue.text = "150";
			ChestValue.text = "2x";
			PowerValue.text = "400";
			SlowMoValue.text = "Yes";
			
		} else if (PlayerPrefs.GetInt("Player6UnlockedKey") == 0 ) {
			Player6Text.text = "???";
			okButtonCharacterSelect.SetActive(false);
			basicTextCharacterSelect.text = "Locked! Collect 40 chests and let no monster escape in one round.";
			playerSelected = 0;
			LastCharacterState = 0;
			SceneConnector.Instance.SelectedPlayer = 0;
			
			HealthValue.text = "???";
			ChestValue.text = "???";
			PowerValue.text = "???";
			SlowMoValue.text = "???";
		}
		Player1.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player2.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player3.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player4.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player5.transform.localScale = new Vector3 (2.0f,2.0f,1.0f);
		Player6.transform.localScale = new Vector3 (2.4f,2.4f,1.0f);
		
		Player1Anim.SetBool("selected", false);
		Player2Anim.SetBool("selected", false);
		Player3Anim.SetBool("selected", false);
		Player4Anim.SetBool("selected", false);
		Player5Anim.SetBool("selected", false);
		Player6Anim.SetBool("selected", true);
	}
	
	/// <summary>
	/// Stage 1 has no unlock check. Stage highlights scale the chosen preview to 0.35 and the
	/// others to 0.3; stageSelected is one-based and LastStageSelect zero-based.
	/// </summary>
	void onStage1Selected() {
		
		basicTextStageSelect.text = string.Empty;
		stageSelected =  1;
		LastStageSelect = 0;
		okButtonStageSelect.SetActive(true);
		StageOne.transform.localScale = new Vector3 (0.35f,0.35f,0.35f);
		StageTwo.transform.localScale = new Vector3 (0.3f,0.3f,0.3f);
		StageThree.transform.localScale = new Vector3 (0.3f,0.3f,0.3f);
		
		
	}
	
	void onStage2Selected() {
		// A locked stage shows its unlock hint, hides the OK button and sets stageSelected to 0,
		// so confirm in Update does nothing. The preview is still enlarged.
		if(PlayerPrefs.GetInt("Stage2UnlockedKey") == 1 ) {
			basicTextStageSelect.text = string.Empty;
			stageSelected = 2;
			LastStageSelect = 1;
			okButtonStageSelect.SetActive(true);
			
		} else if (PlayerPrefs.GetInt("Stage2UnlockedKey") == 0 ) {
			okButtonStageSelect.SetActive(false);
			basicTextStageSelect.text = "Locked! Kill 100 monsters in one round on stage one.";
			stageSelected = 0;
			LastStageSelect = 0;
		}
		
		StageOne.transform.localScale = new Vector3 (0.3f,0.3f,0.3f);
		StageTwo.transform.localScale = new Vector3 (0.35f,0.35f,0.35f);
		StageThree.transform.localScale = new Vector3 (0.3f,0.3f,0.3f);
	}
	
	void onStage3Selected() {
		// Same as onStage2Selected, keyed on Stage3UnlockedKey; unlocked gives stageSelected 3 and
		// LastStageSelect 2.
		if(PlayerPrefs.GetInt("Stage3UnlockedKey") == 1 ) {
			basicTextStageSelect.text = string.Empty;
			stageSelected = 3;
			LastStageSelect = 2;
			okButtonStageSelect.SetActive(true);
			
		} else if (PlayerPrefs.GetInt("Stage3UnlockedKey") == 0 ) {
			okButtonStageSelect.SetActive(false);
			basicTextStageSelect.text = "Locked! Kill 200 monsters in one round on stage two.";
			stageSelected = 0;
			LastStageSelect = 0;
		}
		
		StageOne.transform.localScale = new Vector3 (0.3f,0.3f,0.3f);
		StageTwo.transform.localScale = new Vector3 (0.3f,0.3f,0.3f);
		StageThree.transform.localScale = new Vector3 (0.35f,0.35f,0.35f);
	}
	/*  
	 *  ButtonManage
	 *  */
	void ButtonAction () {
		// Central highlight dispatcher: it reads the current state and that screen's index and
		// calls the method that restyles the matching item. Every index change in the d-pad
		// handlers and every screen switch ends with a call here.
		if( CurrentMenuStatesRef == CurrentMenuStates.TitleMenuState ) {
			if(TitleMenuButtonInt == 0) { //StartGame
				onStartGame();
			} else if (TitleMenuButtonInt == 1) { //Options
				onOptions();
			} else if (TitleMenuButtonInt == 2) { //Credits
				onCredits();
			} else if (TitleMenuButtonInt == 3) { //Highscore
				onHighscore();
			}
		} else if ( CurrentMenuStatesRef == CurrentMenuStates.CharacterSelectState) {
			// Character highlights also set playerSelected, LastCharacterState and
			// SceneConnector.Instance.SelectedPlayer, so moving the cursor alone changes which
			// character will be used.
			if(CharacterSelectButtonInt == 0) {
				onPlayer1Selected();
			} else if (CharacterSelectButtonInt == 1) {
				onPlayer2Selected();
			} else if (CharacterSelectButtonInt == 2) {
				onPlayer3Selected();
			} else if (CharacterSelectButtonInt == 3) {
				onPlayer4Selected();
			} else if (CharacterSelectButtonInt == 4) {
				onPlayer5Selected();
			} else if (CharacterSelectButtonInt == 5) {
				onPlayer6Selected();
			}
		} else if ( CurrentMenuStatesRef == CurrentMenuStates.StageSelectState) {
			if(StageSelectButtonInt == 0) {
				onStage1Selected();
			} else if (StageSelectButtonInt == 1) {
				onStage2Selected();
			} else if (StageSelectButtonInt == 2) {
				onStage3Selected();
			}
		} else if ( CurrentMenuStatesRef == CurrentMenuStates.CreditsMenuState) {
			//nothing to do
		} else if ( CurrentMenuStatesRef == CurrentMenuStates.OptionsMenuState) {
			// Options styling runs in two passes. The first styles the row; then, only on the
			// clear-data row, the second styles the No or Yes choice over the first pass's plain
			// No/Yes.
			if(OptionsMenuButtonInt == 0) {
				onMusicVolumeSelect();
			} else if (OptionsMenuButtonInt == 1) {
				onSFXVolumeSelect();
			} else if (OptionsMenuButtonInt == 2) {
				onClearDataSelect();
			}
			if(ClearDataButtonInt == 0 && OptionsMenuButtonInt == 2) {
				onClearDataNo();
			} else if (ClearDataButtonInt == 1 && OptionsMenuButtonInt == 2) {
				onClearDataYes();
			}
		}
	}
	
	/// <summary>
	/// Each stage has a saved rank flag: 1 means ranked, 0 means none. A missing key reads as 0, so
	/// a fresh save shows no ranks; a flag of any other value leaves that stage's text and sprite
	/// unchanged.
	/// </summary>
	void RankUpdate () {
		//Stage1
		if( PlayerPrefs.GetInt("Stage1Rank") == 1 ){
			RankTextStage1.text = PlayerPrefs.GetString("Stage1RankText");
			// The saved head index is offset by one past the no-rank image, so a saved head of 2
			// uses PlayerHeads[3].
			L1SR.sprite = PlayerHeads[PlayerPrefs.GetInt("Stage1Head")+1];
		} else if (PlayerPrefs.GetInt("Stage1Rank") == 0 ) {
			RankTextStage1.text = "Rank: none";
			L1SR.sprite = PlayerHeads[0];
		}
		//Stage2
		if( PlayerPrefs.GetInt("Stage2Rank") == 1 ){
			RankTextStage2.text = PlayerPrefs.GetString("Stage2RankText");
			L2SR.sprite = PlayerHeads[PlayerPrefs.GetInt("Stage2Head")+1];
		} else if (PlayerPrefs.GetInt("Stage2Rank") == 0 ) {
			RankTextStage2.text = "Rank: none";
			L2SR.sprite = PlayerHeads[0];
		}
		//Stage3
		if( PlayerPrefs.GetInt("Stage3Rank") == 1 ){
			RankTextStage3.text = PlayerPrefs.GetString("Stage3RankText");
			L3SR.sprite = PlayerHeads[PlayerPrefs.GetInt("Stage3Head")+1];
		} else if (PlayerPrefs.GetInt("Stage3Rank") == 0 ) {
			RankTextStage3.text = "Rank: none";
			L3SR.sprite = PlayerHeads[0];
		}
		
	}
	
	
	/*PAD Control*/
	
	private void dPadUp() {
		//TitleMenu
		if( CurrentMenuStatesRef == CurrentMenuStates.TitleMenuState) {
			// Up increments the index and wraps past the last item to 0: title 3 becomes 0, and
			// options rows wrap after 2.
			TitleMenuButtonInt++;
			if (TitleMenuButtonInt > 3) {
				TitleMenuButtonInt = 0; 
			}  
			ButtonAction ();
		} else if ( CurrentMenuStatesRef == CurrentMenuStates.OptionsMenuState) {
			OptionsMenuButtonInt++;
			if (OptionsMenuButtonInt > 2) {
				OptionsMenuButtonInt = 0;
			}
			ButtonAction();
		}
	}
	
	private void dPadDown() {
		//TitleMenu
		if( CurrentMenuStatesRef == CurrentMenuStates.TitleMenuState) {
			// Down decrements and wraps below 0 to the last item: title 0 becomes 3, and options
			// row 0 becomes 2.
			TitleMenuButtonInt--;
			if (TitleMenuButtonInt < 0) {
				TitleMenuButtonInt = 3; 
			}  
			ButtonAction ();
		} else if ( CurrentMenuStatesRef == CurrentMenuStates.OptionsMenuState) {
			OptionsMenuButtonInt--;
			if (OptionsMenuButtonInt < 0) {
				OptionsMenuButtonInt = 2;
			}
			ButtonAction();
		}
	}
	
	private void dPadLeft() {
		//CharacterSelect
		if( CurrentMenuStatesRef == CurrentMenuStates.CharacterSelectState && PlayerIsChoosen == false) {
			// Left moves the character cursor only while no confirm is pending, wrapping from 0 to
			// 5; the stage cursor wraps from 0 to 2.
			CharacterSelectButtonInt--;
			if (CharacterSelectButtonInt < 0) {
				CharacterSelectButtonInt = 5;
			}
			ButtonAction();
		} else if( CurrentMenuStatesRef == CurrentMenuStates.StageSelectState) {
			StageSelectButtonInt--;
			if (StageSelectButtonInt < 0) {
				StageSelectButtonInt = 2;
			}
			ButtonAction();
		} else if( CurrentMenuStatesRef == CurrentMenuStates.OptionsMenuState && OptionsMenuButtonInt == 2) {
			// On the clear-data row, left and right toggle between No (0) and Yes (1).
			ClearDataButtonInt--;
			if (ClearDataButtonInt < 0) {
				ClearDataButtonInt = 1;
			}
			ButtonAction();
		} else if( CurrentMenuStatesRef == CurrentMenuStates.OptionsMenuState && OptionsMenuButtonInt == 0) {
			// On the volume rows, left lowers the value by 0.01 while it is above 0.01. No
			// ButtonAction call is needed because the highlighted row does not change.
			if (MusicValueFloat > 0.01) {
				ChangeMusicValueNegative();
			}
		} else if( CurrentMenuStatesRef == CurrentMenuStates.OptionsMenuState && OptionsMenuButtonInt == 1) {
			if (SFXValueFloat > 0.01) {
				ChangeSFXValueNegative();
			}
		}
	}
	
	private void dPadRight() {
		//CharacterSelect
		if( CurrentMenuStatesRef == CurrentMenuStates.CharacterSelectState && PlayerIsChoosen == false) {
			// Right mirrors dPadLeft: the character cursor wraps 5 to 0, the stage cursor 2 to 0,
			// clear data toggles, and the volume rows rise by 0.01 while below 0.99.
			CharacterSelectButtonInt++;
			if (CharacterSelectButtonInt > 5) {
				CharacterSelectButtonInt = 0;
			}
			ButtonAction();
		} else
			if( CurrentMenuStatesRef == CurrentMenuStates.StageSelectState) {
			StageSelectButtonInt++;
			if (StageSelectButtonInt > 2) {
				StageSelectButtonInt = 0;
			}
			ButtonAction();
		}  else if( CurrentMenuStatesRef == CurrentMenuStates.OptionsMenuState && OptionsMenuButtonInt == 2) {
			ClearDataButtonInt++;
			if (ClearDataButtonInt > 1) {
				ClearDataButtonInt = 0;
			}
			ButtonAction();
		} else if( CurrentMenuStatesRef == CurrentMenuStates.OptionsMenuState && OptionsMenuButtonInt == 0 ) {
			if (MusicValueFloat < 0.99f) {
				ChangeMusicValuePositiv();
			}
		} else if( CurrentMenuStatesRef == CurrentMenuStates.OptionsMenuState && OptionsMenuButtonInt == 1) {
			if (SFXValueFloat < 0.99f) {
				ChangeSFXValuePositiv();
			}
		}
	}
	
	/// <summary>
	/// Polls the d-pad axes, the Horizontal and Vertical axes and the arrow keys each frame and
	/// starts a DpadControl coroutine named by direction. The move itself happens after the delay,
	/// not in this frame.
	/// </summary>
	void PadControl() {
		//Joystick 1 Axis 6 --> +1 = right ; -1 = left
		//Joystick 1 Axis 7 --> +1 = up ; -1 = down
		if ( Input.GetAxis("dpadRight") == 0 && Input.GetAxis("Horizontal") == 0 && Input.GetAxis("dpadUp") == 0 && Input.GetAxis("Vertical") == 0) {
			// Re-arms input only when all four axes read exactly zero, so a stick resting slightly
			// off centre keeps padReleased false.
			padReleased = true;
		}	
		
		// For right input on the music or SFX row with input re-armed, the short 0.05 s delay is
		// used; other right input uses 0.27 s.
		if ( Input.GetAxis ("dpadRight") == 1 || Input.GetAxis("Horizontal") == 1 || Input.GetKeyUp(KeyCode.RightArrow))  {
			if ( padReleased && CurrentMenuStatesRef == CurrentMenuStates.OptionsMenuState && (OptionsMenuButtonInt == 0 || OptionsMenuButtonInt == 1) ) {
				padDelay = 0.05f;
				StartCoroutine("DpadControl", "Right");
			} else if (Input.GetAxis ("dpadRight") == 1 || Input.GetAxis("Horizontal") == 1 || Input.GetKeyUp(KeyCode.RightArrow) && padReleased )  {
				padDelay = 0.27f;
				StartCoroutine("DpadControl", "Right");
			}
			
		}
		
		// Left mirrors right, but the Horizontal axis counts from -0.5 downward, while right needs
		// the axis to read exactly 1.
		if ( Input.GetAxis ("dpadRight") == -1 || Input.GetAxis("Horizontal") <= -0.5f || Input.GetKeyUp(KeyCode.LeftArrow)) {
			if ( padReleased && CurrentMenuStatesRef == CurrentMenuStates.OptionsMenuState && ( OptionsMenuButtonInt == 0 || OptionsMenuButtonInt == 1 ) ) {
				padDelay = 0.05f;
				StartCoroutine("DpadControl", "Left");
			}
			else if (Input.GetAxis ("dpadRight") == -1 || Input.GetAxis("Horizontal") <= -0.5f || Input.GetKeyUp(KeyCode.LeftArrow) && padReleased )  {
				padDelay = 0.27f;
				StartCoroutine("DpadControl", "Left");
			}
			
		}
		
		// A negative dpadUp or Vertical reading, or the down arrow, starts an Up step; a positive
		// reading or the up arrow starts a Down step. dPadUp raises the index and dPadDown lowers
		// it.
		if ( Input.GetAxis ("dpadUp") == -1 || Input.GetAxis("Vertical") <= -0.5f || Input.GetKeyUp(KeyCode.DownArrow) && padReleased )  {
			padDelay = 0.27f;
			
			StartCoroutine("DpadControl", "Up");
		}
		
		if ( Input.GetAxis ("dpadUp") == 1  || Input.GetAxis("Vertical") >= 0.5f || Input.GetKeyUp(KeyCode.UpArrow) && padReleased)  {
			padDelay = 0.27f;
			StartCoroutine("DpadControl", "Down");
			
		}
	}
	
	
	
	/// <summary>
	/// Runs one delayed navigation step. Clearing padReleased first keeps the menu from acting again until
	/// every stick and d-pad axis has gone back to zero. The move itself happens only after
	/// padDelay, so a held direction steps once per delay rather than once per frame.
	/// </summary>
	private IEnumerator DpadControl(string value) {
		// forces the next line to be executed after a delay
		padReleased = false;
		// WaitForSeconds reads padDelay when the wait starts, so a later change to padDelay does
		// not alter a step already waiting.
		yield return new WaitForSeconds(padDelay);
		
		// The d-pad sound plays only where the direction moves a highlight: left/right in
		// character select, stage select and the clear-data choice, and up/down on the title and
		// options screens. Volume steps make no sound here.
		if (value == "Right") {
			if( CurrentMenuStatesRef == CurrentMenuStates.CharacterSelectState || 
			   CurrentMenuStatesRef == CurrentMenuStates.StageSelectState ||
			   (CurrentMenuStatesRef == CurrentMenuStates.OptionsMenuState && OptionsMenuButtonInt == 2)) { 
				SoundMgr.onDpadButton();
			}
			dPadRight ();
		} else if (value == "Left") {
			if( CurrentMenuStatesRef == CurrentMenuStates.CharacterSelectState ||
			   CurrentMenuStatesRef == CurrentMenuStates.StageSelectState || 
			   (CurrentMenuStatesRef == CurrentMenuStates.OptionsMenuState && OptionsMenuButtonInt == 2)) { 
				SoundMgr.onDpadButton();
			}
			dPadLeft ();
		} else if (value == "Up") {
			if( CurrentMenuStatesRef == CurrentMenuStates.TitleMenuState || CurrentMenuStatesRef == CurrentMenuStates.OptionsMenuState) {
				SoundMgr.onDpadButton();
			}
			dPadUp ();
		} else if (value == "Down") {
			if( CurrentMenuStatesRef == CurrentMenuStates.TitleMenuState || CurrentMenuStatesRef == CurrentMenuStates.OptionsMenuState) {
				SoundMgr.onDpadButton();
			}
			dPadDown ();
		}
		
		
		// Restores the default navigation delay after the step, since the highlight methods that
		// just ran may have set 0.05.
		padDelay = 0.27f;
		// StopCoroutine with a name stops every coroutine on this behaviour started under that
		// name, so any other DpadControl still waiting is dropped along with this one.
		StopCoroutine ("DpadControl");
	}
	
}
