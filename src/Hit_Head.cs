/*
 * Applies bullet hits on this collider as multiplied damage to a DamageManager, plays hit audio at
 * the impact point, then runs the base hit handling.
 */
using UnityEngine;

[RequireComponent(typeof(CapsuleCollider))]
public class Hit_Head : AS_BulletHiter {
	
	public DamageManager damageManage;
	public int Suffix = 2;
	public float DamageMult = 3f;
	
	
	void Start(){
		if(damageManage==null){
			damageManage = RootObject.GetComponent<DamageManager>();
		}
	}
		
	
	public override void OnHit(RaycastHit hit,AS_Bullet bullet){
		float distance = Vector3.Distance(bullet.pointShoot,hit.point);
		if(damageManage){
			// The product is truncated to an int: Damage 25 with DamageMult 3 passes 75, while 10
			// × 1.25 passes 12.
			int damage = (int)(bullet.Damage * DamageMult);
			damageManage.ApplyDamage(damage,bullet.transform.forward * bullet.HitForce,distance,Suffix,true);
		}
		
		AddAudio(hit.point);
		
		base.OnHit(hit,bullet);
	}
}
