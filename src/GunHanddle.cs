using UnityEngine;

/// <summary>
/// Holds the player's gun in hand.
/// </summary>
public class GunHanddle : MonoBehaviour {
	
	public Gun CurrentGun;
}
