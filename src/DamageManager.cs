using UnityEngine;

/// <summary>
/// An enemy's health. When it reaches zero the enemy dies once: the mission counts the kill and the
/// enemy leaves the field.
/// </summary>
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
