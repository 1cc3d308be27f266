using UnityEngine;

public class Bomb : MonoBehaviour {
	
	public GameObject explosion;		// Prefab of the blast.
	
	// The bomb goes off where it is and is removed from the scene.
	public void Explode(){
		Instantiate(explosion, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}
}
