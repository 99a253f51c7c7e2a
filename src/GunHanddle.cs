/*
 * Only holds the gun the player currently carries, in CurrentGun.
 */
using UnityEngine;

public class GunHanddle : MonoBehaviour {
	
	public Gun CurrentGun;
}
