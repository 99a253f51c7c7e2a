using UnityEngine;

/// <summary>
/// The bullet that a shot makes: where the shot left from, how much it hurts and how hard it pushes.
/// </summary>
public class AS_Bullet : MonoBehaviour {
	
	public Vector3 pointShoot;
	public int Damage = 25;
	public float HitForce = 100;
}
