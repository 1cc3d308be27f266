using UnityEngine;

/// <summary>
/// Moves the player along the horizontal axis, turns it to the way it moves, and switches slow
/// motion on Fire2 for the characters that have it.
/// </summary>
public class PlayerControl : MonoBehaviour {
	
	public bool facingRight = true;			// The player starts facing right.
	public bool isSloMo;					// True while the round runs at half speed.
	public bool playerCanSloMo;				// Set per character in the scene.
	public float moveSpeed = 5f;
	
	void FixedUpdate () {
		float h = Input.GetAxis("Horizontal");
		transform.position = transform.position + new Vector3(h * moveSpeed * Time.deltaTime, 0, 0);
		
		if((h > 0 && !facingRight) || (h < 0 && facingRight)){
			facingRight = !facingRight;
		}
	}
	
	void Update () {
		// Not while paused, where time stands still.
		if(playerCanSloMo && Time.timeScale > 0 && Input.GetButtonDown("Fire2")){
			isSloMo = !isSloMo;
			Time.timeScale = isSloMo ? 0.5f : 1f;
		}
	}
}
