using UnityEngine;
using System.Collections.Generic;

public class EnemySpawner : MonoBehaviour
{
	public GameObject enemyPrefab;
	public bool doSpawning;
	public int MaxObject = 1;
	List<GameObject> spawned = new List<GameObject>();

	public void SpawnEnemy()
	{
		// Destroyed enemies compare equal to null, so only the live ones count.
		spawned.RemoveAll(enemy => enemy == null);
		if(doSpawning && spawned.Count < MaxObject)
		{
			GameObject enemy = Instantiate(enemyPrefab);
			enemy.transform.position = transform.position;
			spawned.Add(enemy);
			MissionManager.Instance.enemies.Add(enemy);
		}
	}
}
