/*
 * Holds a shot's origin, damage of 25 and hit force.
 */
using UnityEngine;

public class AS_Bullet : MonoBehaviour {
	
	public Vector3 pointShoot;
	public int Damage = 25;
	public float HitForce = 100;
}
