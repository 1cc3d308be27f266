/*
 * Each frame, moves this object to the player's position plus offset.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
	public Vector3 offset;
	public Transform player;

	void Update ()
	{
		transform.position = player.position + offset;
	}

}
