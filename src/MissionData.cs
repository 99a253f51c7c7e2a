/*
 * Holds one mission's settings. Instance finds the first active MissionData on first use and
 * caches it, and searches again once that one is destroyed. isMissionCompleted keeps its flag in
 * PlayerPrefs as "true" or "false" under MissionCompleted plus missionNum.
 */
using UnityEngine;

public class MissionData : MonoBehaviour
{
	public int missionNum;
	public float missionTime = 120;
	public int targetHunt = 10;
	public int enemiesToSpawn = 20;
	public ZombieGameData.GameOverCondition gameOverCondition;

	private static MissionData instance;

	public static MissionData Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(MissionData)) as MissionData;
			}
			return instance;
		}
	}

	public bool isMissionCompleted
	{
		get { return PlayerPrefs.GetString("MissionCompleted" + missionNum) == "true"; }
		set { PlayerPrefs.SetString("MissionCompleted" + missionNum, value ? "true" : "false"); }
	}
}
