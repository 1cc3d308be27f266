using UnityEngine;

public class CameraFollow : MonoBehaviour {
	
	public Transform player;		// The player the camera follows.
	
	// Keeps the camera over the player; its own depth stays.
	void Update () {
		transform.position = new Vector3(player.position.x, player.position.y, transform.position.z);
	}
}
