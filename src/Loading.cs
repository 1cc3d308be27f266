/*
 * Reads the scene index from SceneConnector.levelToLoad, starts that scene's music through the
 * SoundManager found in Awake, then loads the scene.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
    public static Loading Instance;
    private SoundManager SoundMgr;

    public Loading() {
        Instance = this;
    }

    void Awake() {
        SoundMgr = GameObject.Find("SoundManager").GetComponent<SoundManager>();
    }
    // Use this for initialization
    void Start() {
        int level = SceneConnector.levelToLoad;
        PlayBGM(level);
        Application.LoadLevel(level);
    }

    private void PlayBGM(int value) {

        // Scenes 3 to 6 start tracks 0, 3, 4 and 5; any other scene starts no track.
        if (value == 3) {
            SoundMgr.PlayBackgroundMusic(0);
        }else if (value == 4) {
            SoundMgr.PlayBackgroundMusic(3);
        }else if (value == 5) {
            SoundMgr.PlayBackgroundMusic(4);
        } else if (value == 6) {
            SoundMgr.PlayBackgroundMusic(5);
        }
    }
}
