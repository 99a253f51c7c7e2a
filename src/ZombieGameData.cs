using UnityEngine;

/// <summary>
/// The game's tuning, read statically by the mission scripts.
/// </summary>
public class ZombieGameData
{
	public static float playerMaxHealth = 100;
	/// <summary>
	/// Seconds between two spawner rotations, from x to y.
	/// </summary>
	public static Vector2 enemySpawnInterval = new Vector2(8, 10);
	/// <summary>
	/// How many spawners a selection turns on, from x to y; neither y nor 3 may pass the number of
	/// spawners in the mission scene.
	/// </summary>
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
