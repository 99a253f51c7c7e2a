/*
 * Runs one mission: it reads the mission's limits from MissionData, switches random sets of
 * EnemySpawner objects on and off on a timer, counts down the mission time, and tallies the kills,
 * head shots, escapes and missed shots that other scripts report through the static Instance.
 * Gameover decides a win or loss from the mission's gameOverCondition, writes the result, coins
 * and counters to PlayerPrefs, and loads scene 1 after a short delay. Buttons and the P, L and M
 * keys only set the ispause and isresume flags, and Update applies them each frame. Awake hides
 * all spawners and UI before Start picks spawners and shows the objective.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MissionManager : MonoBehaviour
{
	private int enemiesToSpawn;
	/// <summary>
	/// Goes up by one per active spawner on each SpawnEnemy round and is compared against
	/// MissionData's enemiesToSpawn.
	/// </summary>
	public int enemySpawningCount;
	/// <summary>
	/// Holds every spawner found in Awake, including inactive ones; UniqueRandom's indices point
	/// into this array.
	/// </summary>
	public EnemySpawner[] enemySpawners;
	/// <summary>
	/// Set from FindObjectsOfType after each selection, so it holds only the spawners that are
	/// switched on; SpawnEnemy and FlushSpawnersBeforeActive walk it.
	/// </summary>
	public EnemySpawner[] activeSpawners;
	/// <summary>
	/// Only removal happens here, in EnemyGotShot; Update's refill check reads its Count.
	/// </summary>
	public List<GameObject> enemies;
	public GameObject story;
	[HideInInspector]
	public float missionTime;
	[HideInInspector]
	public int targetHunt;

	public enum GameoverTag
	{
		None,
		YouWon,
		YouLost
	}
	/// <summary>
	/// Stays None until Gameover picks a result, unless another script presets it; Gameover only
	/// runs its condition checks while it is still None.
	/// </summary>
	public GameoverTag gameoverTag;
	
	
	public ZombieGameData.GameLostReason gameLostReason;
	public int headShotCount;
	/// <summary>
	/// Each of these limits is set in Start only for the matching game-over condition, so the
	/// others keep 0.
	/// </summary>
	int maxHeadShot;
	public int targerEscaped;
	int maxTargetEscaped;
	public int shotMissed;
	int maxShotMissed;
	private float startTime;

	/// <summary>
	/// 1 means a spawn round was requested and enemies has not yet grown past one; Update sets it
	/// to 0 once Count exceeds 1, and back to 1 with a new round when Count falls to one or less.
	/// </summary>
	int  flag=1;
	
	public Text missionTimeText;
	public Text missionTargetsText;
	public Text missionNoText;
	public Text popUpText;
	public Text coinsCurrencyText;
	public Image missionObjectiveUIPanel;
	public Image defaultObjective;
	public Image headShot;
	public Image DontMissTargets;
	public Image DontMissShots;
	public Image gameWonImage;
	public Image gameLostImage;
	public  bool gameOver;
	
	public GameObject btn_pause;
	public GameObject pause_screen;
	public GameObject  btn_resume;
	public GameObject btn_mainmenu;
	private bool getData;
	private float getDataTime;
	
	public GameObject player;
	
	/// <summary>
	/// Filled on first access of Instance.
	/// </summary>
	private static MissionManager instance;
	
	//--Ad
	bool adFlag= false;
	
	/// <summary>
	/// adFlag limits this to one ad per scene load, and it is marked done even when RemoveAds is
	/// "true" and no ad is shown; interstitials are preloaded before AdManager on this object is
	/// asked to show one.
	/// </summary>
	public void show_My_Ads() {
		if(adFlag==false) {
			if(PlayerPrefs.GetString("RemoveAds")!="true") { 
				AppLovin.PreloadInterstitial();
				ChartboostSDK.CBExternal.cacheInterstitial(ChartboostSDK.CBLocation.Default);
				Debug.LogError("--!! Show Ads !!--");
				GetComponent<AdManager>().ShowAds();
			}
			adFlag= true;
		}
	}
	//--end
	
	public static MissionManager Instance
	{
		get{
			// Finds the scene's MissionManager once and reuses it; returns null if none exists.
			if(instance==null)
			{
				instance=FindObjectOfType(typeof(MissionManager)) as MissionManager;
			}
			return instance;
		}
	}
	
	void Awake()
	{
		startTime = Time.unscaledTime;
        // From mission 2 on, the story is marked as seen, so later loads never show it.
        if(MissionData.Instance.missionNum>1) {
            if(PlayerPrefs.GetString("canShowStory","yes")=="yes") {
                PlayerPrefs.SetString("canShowStory", "no");
            }
        }
        
        // Missions 0 and 1 show the story on first play by freezing time and disabling mobile
        // input until Update closes it.
        if (MissionData.Instance.missionNum == 0 || MissionData.Instance.missionNum == 1) {

            if(PlayerPrefs.GetString("canShowStory","yes")=="yes") {
                player.GetComponent<FPSInputControllerMobile>().enabled = false;
                Debug.LogError(player.GetComponent<FPSInputControllerMobile>().enabled);
                Debug.LogError("--SETTING ACTIVE--");
                story.SetActive(true);
                Time.timeScale = 0;
            }
        }

		// Starts true so the first Update runs ResumeGame and sets timeScale back to 1, unless the
		// story is showing: it holds timeScale at 0 until Update closes it.
		isresume = !story.activeSelf;
		
		// Start indexes into enemySpawners, so this search must run first; every spawner begins
		// inactive with spawning off and MaxObject 1.
		enemySpawners = FindObjectsOfType<EnemySpawner>();
		foreach(EnemySpawner enemySpawner in enemySpawners)
		{
			enemySpawner.doSpawning = false;
			enemySpawner.MaxObject = 1;
			enemySpawner.gameObject.SetActive(false);
		}
		defaultObjective.gameObject.SetActive(false);
		headShot.gameObject.SetActive(false);
		DontMissTargets.gameObject.SetActive(false);
		DontMissShots.gameObject.SetActive(false);
		missionObjectiveUIPanel.gameObject.SetActive(false);
		gameWonImage.gameObject.SetActive(false);
		gameLostImage.gameObject.SetActive(false);
		popUpText.text = string.Empty;
		
		if(PlayerPrefs.GetString("RemoveAds")!="true"){
			//---Chartboost Preload---
			AppLovin.PreloadInterstitial();
			ChartboostSDK.CBExternal.cacheInterstitial(ChartboostSDK.CBLocation.Default);
		}
	}
	
	void Start()
	{
		getData = false;
		// The pop-up pads seconds under 10, e.g. missionTime 125 gives (int)125 % 60 = 5, so the
		// second branch writes "Mission Time : 02:05".
		missionTime = MissionData.Instance.missionTime;
		targetHunt = MissionData.Instance.targetHunt;
		enemiesToSpawn = MissionData.Instance.enemiesToSpawn;
		
		missionObjectiveUIPanel.gameObject.SetActive(true);
		if((int)missionTime%60 > 9){
			popUpText.text = "Target Hunt : " + targetHunt + "\nMission Time : 0" + (int)(missionTime/60) + ":" + (int)missionTime%60;
		}
		else{
			popUpText.text = "Target Hunt : " + targetHunt + "\nMission Time : 0" + (int)(missionTime/60) + ":0" + (int)missionTime%60;
		}
		
		enemySpawningCount = 0;
		// Holds the default wave interval; HeadShot and DontLettargetToPass missions replace it
		// below with 10 to 12 seconds.
		Vector2 spawnInterval = ZombieGameData.enemySpawnInterval;
		// Random.Range here takes floats and the cast truncates, e.g. x = 2 and y = 4 give 2 or 3,
		// and 4 only at the exact upper bound; the count must not exceed enemySpawners.Length.
		SelectRandomSpawners((int)Random.Range(ZombieGameData.enemySpawners.x, ZombieGameData.enemySpawners.y));
		SpawnEnemy();
		
		if(MissionData.Instance.gameOverCondition == ZombieGameData.GameOverCondition.Default)
		{
			defaultObjective.gameObject.SetActive(true);
		}
		if(MissionData.Instance.gameOverCondition == ZombieGameData.GameOverCondition.HeadShot)
		{
			headShot.gameObject.SetActive(true);
			spawnInterval = new Vector2(10, 12);
			SetMaxHeadShot();
		}
		if(MissionData.Instance.gameOverCondition == ZombieGameData.GameOverCondition.DontLettargetToPass)
		{
			DontMissTargets.gameObject.SetActive(true);
			spawnInterval = new Vector2(10, 12);
			SetMaxTargetPassed();
		}
		if(MissionData.Instance.gameOverCondition == ZombieGameData.GameOverCondition.DontMissShot)
		{
			DontMissShots.gameObject.SetActive(true);
			SetMaxShotMissed();
		}
		
		missionTimeText.text = "0" + (int)(missionTime/60) + ":" + (int)missionTime%60;
		// At this point targetHunt equals MissionData's value, so this shows "0/N".
		missionTargetsText.text = Mathf.Abs(targetHunt - MissionData.Instance.targetHunt) + "/" + MissionData.Instance.targetHunt;
		missionNoText.text = MissionData.Instance.missionNum.ToString();
		
		gameOver = false;
		
		UpdateCoinsCurrencyUI();
		
		StartCoroutine(SpawnEnemyAfterInterval(spawnInterval));
	}
	
	/// <summary>
	/// Update calls this every frame while ispause is true, keeping timeScale at 0 and both player
	/// scripts off.
	/// </summary>
	void PauseGame()
	{
		Time.timeScale = 0;
		btn_pause.SetActive(false);
		pause_screen.SetActive(true);
		player.GetComponent<FPSController>().enabled = false;
		player.GetComponent<FPSInputControllerMobile>().enabled = false;
	}

	/// <summary>
	/// Clearing isresume makes each resume request run once.
	/// </summary>
	void ResumeGame()
	{
		Time.timeScale = 1;
		isresume = false;
		btn_pause.SetActive(true);
		pause_screen.SetActive(false);
		player.GetComponent<FPSController>().enabled = true;
		player.GetComponent<FPSInputControllerMobile>().enabled = true;
	}

	public bool ispause;
	public bool isresume;

	/// <summary>
	/// Only flags are set here; Update acts on them in the next frame.
	/// </summary>
	public void Onclick_pause()
	{
		show_My_Ads();
		ispause = true;
		isresume = false;
	}

	public void Onclick_resume()
	{
		isresume = true;
		ispause = false;
	}

	public void Onclick_Mainmenu()
	{
		 // Loads the scene at build index 0.
		 Application.LoadLevel(0);
	}
	
	void Update ()
	{
		if(ispause==true)
		{
			PauseGame();
		}
		if(isresume==true)
		{
			ResumeGame();
		}

        // Keeps mobile input off while the story shows, even after ResumeGame turns it on.
        if (story.activeInHierarchy) {
            player.GetComponent<FPSInputControllerMobile>().enabled = false; 
        }

        // Unscaled time runs on while the story holds timeScale at 0, so this fires 6.5 seconds
        // after Awake.
        if (Time.unscaledTime >= startTime + 6.5f)
        {
            if(story.activeInHierarchy)
            { 
                Debug.LogError("--STORYYYYY--");
                Time.timeScale = 1;
                player.GetComponent<FPSInputControllerMobile>().enabled = true;
                story.SetActive(false);
                missionTime = MissionData.Instance.missionTime;
                PlayerPrefs.SetString("canShowStory", "no");
            }
        }
        
        // getDataTime is never set, so this runs once about 2 seconds in, story or not, and reloads
        // mission values, which resets any countdown already spent.
        if(Time.unscaledTime >= getDataTime + 2 && getData == false) {
			missionTime = MissionData.Instance.missionTime;
			targetHunt = MissionData.Instance.targetHunt;
			enemiesToSpawn = MissionData.Instance.enemiesToSpawn;
			
			getData = true;
			Debug.Log("-- MissionTime:\t" + missionTime);
			Debug.Log("-- TargetHunt:\t" + targetHunt);
			Debug.Log("-- EnemiesToSpawn:\t" + enemiesToSpawn);
			missionTargetsText.text = Mathf.Abs(targetHunt - MissionData.Instance.targetHunt) + "/" + MissionData.Instance.targetHunt;
		}
		
		// GetKey is true on every frame a key is held, so holding P keeps calling Onclick_pause;
		// adFlag keeps that to one ad.
		if(Input.GetKey(KeyCode.P))
		{
			Onclick_pause();
		}	
		if(Input.GetKey(KeyCode.L))
		{
			Onclick_resume();
		}
		if(Input.GetKey(KeyCode.M))
		{
			Onclick_Mainmenu();
		}
		
		// The countdown stops while paused or while the story holds timeScale at 0, and it stops
		// for good after game over.
		if(!gameOver && Time.timeScale == 1)
		{
			missionTime -= Time.deltaTime;
			// Seconds under 10 get a leading zero, e.g. 65.4 seconds shows "01:05".
			if((int)missionTime%60 > 9)
			{
				missionTimeText.text = "0" + (int)(missionTime/60) + ":" + (int)missionTime%60;
			}
			else
			{
				missionTimeText.text = "0" + (int)(missionTime/60) + ":0" + (int)missionTime%60;
			}
			// When time runs out, Gameover records a TimeOver loss if targets remain.
			if(missionTime <= 0)
			{
				Gameover();
			}
			
			// Once a wave has pushed enemies past one, a drop to one or none starts another round
			// at once, without waiting for the coroutine.
			if(enemies.Count <= 1 && flag==0)
			{
					flag=1;
					SpawnEnemy();
				
			}
			
			if(enemies.Count > 1 && flag==1)
			{
				flag=0;
			}
		}
	}
	
	
	/// <summary>
	/// Each active spawner is switched to spawning and asked for one enemy, and each request adds
	/// one to enemySpawningCount.
	/// </summary>
	void SpawnEnemy()
	{
		if(gameOver)
			return;
		
		// The limit is checked once per call and then every active spawner adds one, so the last
		// round can take the count past enemiesToSpawn.
		if(enemySpawningCount >= MissionData.Instance.enemiesToSpawn)
			return;
		
		foreach(EnemySpawner enemySpawner in activeSpawners)
		{
			enemySpawner.doSpawning = true;
			enemySpawner.SpawnEnemy();
			
			enemySpawningCount++;
		}
	}
	
	/// <summary>
	/// Waits a random time between interval.x and interval.y, switches off the current set,
	/// activates a new random set and spawns a round, then starts a fresh copy of itself for the
	/// next wave; after game over SpawnEnemy returns early, so the waves only switch spawners.
	/// </summary>
	IEnumerator SpawnEnemyAfterInterval(Vector2 interval)
	{
		yield return new WaitForSeconds(Random.Range(interval.x, interval.y));
		FlushSpawnersBeforeActive();
		// Both SelectRandomSpawners calls switch spawners on without switching any off, so the
		// wave uses every spawner either pick chose.
		if(MissionData.Instance.gameOverCondition == ZombieGameData.GameOverCondition.HeadShot
			|| MissionData.Instance.gameOverCondition == ZombieGameData.GameOverCondition.DontLettargetToPass)
			SelectRandomSpawners(2);
		else
			SelectRandomSpawners(3);
		SelectRandomSpawners((int)Random.Range(ZombieGameData.enemySpawners.x, ZombieGameData.enemySpawners.y));
		SpawnEnemy();
		StopCoroutine(SpawnEnemyAfterInterval(interval));
		StartCoroutine(SpawnEnemyAfterInterval(interval));
	}
	
	/// <summary>
	/// Draws a full random order of spawner indices and activates the first num; a num above
	/// enemySpawners.Length makes indexList[i] go out of range.
	/// </summary>
	void SelectRandomSpawners(int num)
	{
		List<int> indexList = new List<int>();
		foreach(int i in UniqueRandom()) {
			indexList.Add(i);
		}
		for(int i=0; i<num; i++)
		{
				enemySpawners[indexList[i]].gameObject.SetActive(true);
		}
		
		// FindObjectsOfType skips inactive objects, so this finds exactly the spawners switched on
		// now.
		activeSpawners = FindObjectsOfType<EnemySpawner>();
	}
	
	/// <summary>
	/// Switches off the last found set, so the next selection starts with no spawner active.
	/// </summary>
	void FlushSpawnersBeforeActive()
	{
		for(int i=0; i<activeSpawners.Length; i++) {
			activeSpawners[i].gameObject.SetActive(false);
		}
	}
	
	void SetMaxHeadShot()
	{
		// HeadShot missions need as many head-shot kills as the target count read in Start.
		maxHeadShot = targetHunt;
	}
	
	void SetMaxTargetPassed()
	{
		maxTargetEscaped = ZombieGameData.maxTargetEscaped;
	}
	
	void SetMaxShotMissed()
	{
		maxShotMissed = ZombieGameData.maxShotMissed;
	}
	
	/// <summary>
	/// Every reported kill lowers targetHunt, whatever the condition, and reaching zero ends the
	/// mission; e.g. a target of 5 with 2 kills leaves 3 and shows "2/5".
	/// </summary>
	public void EnemyGotShot(GameObject enemy, bool consecutiveHeadShot)
	{
		// Only a kill by a head shot counts toward a HeadShot mission.
		if(consecutiveHeadShot && MissionData.Instance.gameOverCondition == ZombieGameData.GameOverCondition.HeadShot)
		{
			headShotCount++;
		}
		
		enemies.Remove(enemy);
		targetHunt--;
		missionTargetsText.text = Mathf.Abs(targetHunt - MissionData.Instance.targetHunt) + "/" + MissionData.Instance.targetHunt;
		if(targetHunt <= 0) {
			Gameover();
		}
	}
	
	public void EnemyGotBodyShot()
	{
		// A body shot breaks the head-shot streak that PowerUpManager keeps.
		PowerUpManager.Instance.ResetConsecutiveHeadShotCounter();
	}
	
	/// <summary>
	/// Escapes count only in DontLettargetToPass missions, and reaching the limit ends the mission,
	/// which Gameover then rates as a TargetsEscaped loss.
	/// </summary>
	public void TargetEscaped()
	{
		if(MissionData.Instance.gameOverCondition == ZombieGameData.GameOverCondition.DontLettargetToPass)
		{
			targerEscaped++;
			if(targerEscaped >= maxTargetEscaped)
			{
				Gameover();
			}
		}
	}
	
	/// <summary>
	/// Misses count only in DontMissShot missions, and reaching the limit ends the mission as a
	/// YouMissedShot loss.
	/// </summary>
	public void ShotMissed()
	{
		if(MissionData.Instance.gameOverCondition == ZombieGameData.GameOverCondition.DontMissShot)
		{
			shotMissed++;
			if(shotMissed >= maxShotMissed)
			{
				Gameover();
			}
		}
	}
	
	public void Gameover()
	{
		// Kills, escapes or misses during the wait before the results load end nothing more.
		if(gameOver)
			return;
		gameOver = true;
		
		// Running out of time with targets left is a loss before any condition check.
		if(targetHunt > 0 && missionTime <= 0)
		{
			gameoverTag = GameoverTag.YouLost;
			gameLostReason = ZombieGameData.GameLostReason.TimeOver;
		}
		
		if(gameoverTag == GameoverTag.None)
		{
			if(MissionData.Instance.gameOverCondition == ZombieGameData.GameOverCondition.HeadShot)
			{
				// The only win path here ends when targetHunt reaches zero, so with maxHeadShot
				// equal to the starting target count, every counted kill must have been a head
				// shot.
				if(headShotCount >= maxHeadShot)
				{
					gameoverTag = GameoverTag.YouWon;
				}
				else
				{
					gameoverTag = GameoverTag.YouLost;
					gameLostReason = ZombieGameData.GameLostReason.NotEnoughHeadShot;
				}
			}
			else if(MissionData.Instance.gameOverCondition == ZombieGameData.GameOverCondition.DontLettargetToPass)
			{
				// A win needs every target killed and fewer escapes than the limit.
				if(targerEscaped < maxTargetEscaped && targetHunt <= 0)
				{
					gameoverTag = GameoverTag.YouWon;
				}
				else
				{
					gameoverTag = GameoverTag.YouLost;
					gameLostReason = ZombieGameData.GameLostReason.TargetsEscaped;
				}
			}
			else if(MissionData.Instance.gameOverCondition == ZombieGameData.GameOverCondition.DontMissShot)
			{
				// Reaching this with misses under the limit, e.g. after the last target falls,
				// counts as a win.
				if(shotMissed < maxShotMissed)
				{
					gameoverTag = GameoverTag.YouWon;
				}
				else
				{
					gameoverTag = GameoverTag.YouLost;
					gameLostReason = ZombieGameData.GameLostReason.YouMissedShot;
				}
			}
			else if(MissionData.Instance.gameOverCondition == ZombieGameData.GameOverCondition.Default)
			{
				if(targetHunt <= 0)
				{
					gameoverTag = GameoverTag.YouWon;
				}
				else
				{
					gameoverTag = GameoverTag.YouLost;
					gameLostReason = ZombieGameData.GameLostReason.TargetsNotKilled;
				}
			}
		}
		
		if(gameoverTag == GameoverTag.YouWon)
		{
			// Winning a mission again pays 50 coins and stores the next mission number; a first
			// win pays 100 and marks the mission completed.
			if(MissionData.Instance.isMissionCompleted)
			{
				PlayerPrefs.SetString("didUserAgainWin", "true");
				PlayerPrefs.SetInt("NextMissionFromCompleted", MissionData.Instance.missionNum+1);
				PlayerPrefs.SetInt("CoinsCurrency", PlayerPrefs.GetInt("CoinsCurrency")+50);
				PlayerPrefs.SetInt("EarnedCoinsInThisMission", 50);
			}
			else
			{
				PlayerPrefs.SetString("didUserAgainWin", "false");
				MissionData.Instance.isMissionCompleted = true;
				PlayerPrefs.SetInt("CoinsCurrency", PlayerPrefs.GetInt("CoinsCurrency")+100);
				PlayerPrefs.SetInt("EarnedCoinsInThisMission", 100);
			}
			PlayerPrefs.SetInt("didUserWin", 1);
			PlayerPrefs.SetString("GameoverTag", gameoverTag.ToString());
			PlayerPrefs.SetString("GameLostReason", ZombieGameData.GameLostReason.Default.ToString());
			UpdateCoinsCurrencyUI();
			gameWonImage.gameObject.SetActive(true);
		}
		else if(gameoverTag == GameoverTag.YouLost)
		{
			PlayerPrefs.SetInt("didUserWin", 0);
			PlayerPrefs.SetString("GameoverTag", gameoverTag.ToString());
			PlayerPrefs.SetString("GameLostReason", gameLostReason.ToString());
			PlayerPrefs.SetInt("RestartMissionNum", MissionData.Instance.missionNum);
			PlayerPrefs.SetInt("EarnedCoinsInThisMission", 0);
			gameLostImage.gameObject.SetActive(true);
		}
		
		// For example, a target of 8 with 3 left stores 5.
		int targetsKilled = Mathf.Abs(targetHunt - MissionData.Instance.targetHunt);
		PlayerPrefs.SetInt("TargetsKilled", targetsKilled);
		
		// The 0.75-second wait leaves the won or lost image on screen before scene 1 loads.
		StartCoroutine(WaitToLoadLevel());
		Debug.Log("GameoverTag : " 
					+ gameoverTag.ToString() 
					+ ", GameLostReason : " 
					+ gameLostReason.ToString());
		// The gameOver guard at the top makes this count each finished mission once.
		PlayerPrefs.SetInt("GameOverCounter", PlayerPrefs.GetInt("GameOverCounter")+1);
		
	}
	
	void UpdateCoinsCurrencyUI()
	{
		coinsCurrencyText.text = PlayerPrefs.GetInt("CoinsCurrency").ToString();
	}
	
	IEnumerator WaitToLoadLevel()
	{
		yield return new WaitForSeconds(0.75f);
		Application.LoadLevel(1);
	}

	/// <summary>
	/// Yields each index from 0 to enemySpawners.Length - 1 exactly once in random order, removing
	/// each pick; e.g. from [0,1,2], drawing index 1 yields 1 and leaves [0,2].
	/// </summary>
	IEnumerable<int> UniqueRandom()
	{
		
		var candidates = new List<int>();
		for (int i = 0; i < enemySpawners.Length;i++)
		    candidates.Add(i);
		while (candidates.Count > 0) {
		    int index = Random.Range(0, candidates.Count);
		    yield return candidates[index];
		    candidates.RemoveAt(index);
			
		}
		
	} 
	
}
