using UnityEngine;

/// <summary>
/// Counts the player's consecutive head shots; a body shot sets the count back to zero.
/// </summary>
public class PowerUpManager : MonoBehaviour
{
	public int consecutiveHeadShots;

	private static PowerUpManager instance;

	public static PowerUpManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(PowerUpManager)) as PowerUpManager;
			}
			return instance;
		}
	}

	public void ResetConsecutiveHeadShotCounter()
	{
		consecutiveHeadShots = 0;
	}
}
