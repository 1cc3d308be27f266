using UnityEngine;

/// <summary>
/// Made once at the game's start and kept across level loads. Plays the music and the sound
/// effects, gives the saved volumes and keeps the menu's cursor positions between visits.
/// </summary>
public class SoundManager : MonoBehaviour {
	
	public AudioSource Music_Audio1;
	public AudioSource SFX_Aduio;
	
	//Clips
	public AudioClip[] BackgroundMusic;		// 0 title, 1 highscores, 2 final score, 3 to 5 the stages.
	public AudioClip ButtonSFX;
	public AudioClip DpadSFX;
	public AudioClip CharacterSelectSFX;
	public AudioClip BasookaSFX;
	public AudioClip GameOverSFX;
	public AudioClip[] ChestSFX;
	
	// Seconds the character-select sound needs before stage select opens.
	public float delay = 1.0f;
	
	// 0-based cursor positions the main menu restores on its next visit.
	public int lastPlayerSelected;
	public int lastStageSelected;
	
	// The volumes saved by the options screen, 0.4 music and 0.8 SFX when none is saved.
	public float Music_Volume { get { return PlayerPrefs.GetFloat("Music_Volume", 0.4f); } }
	public float SFX_Volume { get { return PlayerPrefs.GetFloat("SFX_Volume", 0.8f); } }
	
	void Awake () {
		DontDestroyOnLoad(gameObject);
		Music_Audio1.volume = Music_Volume;
		SFX_Aduio.volume = SFX_Volume;
	}
	
	public void PlayBackgroundMusic(int track){
		Music_Audio1.clip = BackgroundMusic[track];
		Music_Audio1.Play();
	}
	
	public void onButtonSFX(){
		SFX_Aduio.PlayOneShot(ButtonSFX);
	}
	
	public void onDpadButton(){
		SFX_Aduio.PlayOneShot(DpadSFX);
	}
	
	public void onCharacterSelectSFX(){
		SFX_Aduio.PlayOneShot(CharacterSelectSFX);
	}
	
	public void onBasooka(){
		SFX_Aduio.PlayOneShot(BasookaSFX);
	}
	
	public void onGameOver(){
		SFX_Aduio.PlayOneShot(GameOverSFX);
	}
	
	// Plays the chest sound for an n-times chest.
	public void ChestEvent(int value){
		SFX_Aduio.PlayOneShot(ChestSFX[value]);
	}
}
