/*
 * Takes each hit off hp. At zero or below it reports the kill once to MissionManager and destroys
 * itself, and later hits are ignored.
 */
using UnityEngine;

public class DamageManager : MonoBehaviour {
	
	public int hp = 100;
	bool dead;
	
	public void ApplyDamage(int damage, Vector3 velocity, float distance, int suffix, bool headShot){
		if(dead)
			return;
		hp -= damage;
		Debug.Log(name + " took " + damage + " damage, health " + hp);
		if(hp <= 0){
			dead = true;
			MissionManager.Instance.EnemyGotShot(gameObject, headShot);
			Destroy(gameObject);
		}
	}
}
