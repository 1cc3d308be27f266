using UnityEngine;

/// <summary>
/// The round's score display; GameManager hands it the spawned player's controls.
/// </summary>
public class Score : MonoBehaviour {
	
	public PlayerControl playerControl;
}
