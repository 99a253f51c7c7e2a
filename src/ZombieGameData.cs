using UnityEngine;

public class ZombieGameData
{
	public static float playerMaxHealth = 100;
	public static Vector2 enemySpawnInterval = new Vector2(8, 10);
	// How many spawners turn on at once, x to y; y stays within the mission scene's spawners.
	public static Vector2 enemySpawners = new Vector2(1, 3);
	public static int maxTargetEscaped = 3;
	public static int maxShotMissed = 5;

	public enum GameOverCondition
	{
		Default,
		HeadShot,
		DontLettargetToPass,
		DontMissShot
	}

	public enum GameLostReason {
							Default,
							YouKilled,
							TargetsNotKilled,
							TimeOver,
							NotEnoughHeadShot,
							YouMissedShot,
							TargetsEscaped
							} 
}
