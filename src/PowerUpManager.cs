/*
 * Counts consecutive head shots, and the reset method sets the count back to zero. Instance finds
 * the first active PowerUpManager on first use and caches it.
 */
using UnityEngine;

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
