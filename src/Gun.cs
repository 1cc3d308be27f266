using UnityEngine;

/// <summary>
/// Fires one rocket per Fire1 press, only while the round is in GameStart.
/// </summary>
public class Gun : MonoBehaviour
{
	public Rigidbody2D rocket;				// Prefab of the rocket.
	public float speed = 20f;				// The speed the rocket will fire at.
	
	private GameManager GameMgrRef;
	private SoundManager SoundMgr;
	
	private PlayerControl playerCtrl;			// Reference to the PlayerControl script.

	void Awake(){
		GameMgrRef 	= GameObject.Find("GameManager").GetComponent<GameManager>();
		SoundMgr 	= GameObject.Find("SoundManager").GetComponent<SoundManager>();
		
		// The gun sits under the player's hierarchy, so facing is read from the root's
		// PlayerControl.
		playerCtrl 	= transform.root.GetComponent<PlayerControl>();
	}
	
	void Update ()
	{
		// If the fire button is pressed...
		if(Input.GetButtonDown("Fire1") && GameMgrRef.GameStatesRef == GameManager.GameStates.GameStart){
			
			// speed is applied positive to the right, negated to the left; the left rocket is also
			// turned 180° about z.
			SoundMgr.onBasooka();
			// If the player is facing right...
			if(playerCtrl.facingRight)
			{
				// Create a new rocket, an instance of the rocket prefab at the current position with no rotation.
				Rigidbody2D bullet = Instantiate(rocket, transform.position, Quaternion.identity) as Rigidbody2D;
				
				// Set the rocket's velocity to rocketSpeed in the x axis and 0 in the y axis.
				bullet.velocity = new Vector2(speed, 0);
			}
			else
			{
				// Otherwise create the rocket facing left.
				Rigidbody2D bullet = Instantiate(rocket, transform.position, Quaternion.Euler(new Vector3(0,0,180f))) as Rigidbody2D;
				
				// Set the rocket's velocity to -rocketSpeed in the x axis and 0 in the y axis.
				bullet.velocity = new Vector2(-speed, 0);
			}
		}
	}
}
