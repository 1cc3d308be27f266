using UnityEngine;

/// <summary>
/// The bombs the player carries.
/// </summary>
public class LayBombs : MonoBehaviour {
	
	public int bombCount = 0;
}
