/*
 * Tracks the player's health, shows it as the fill of a health-bar image, and puts up a blood
 * overlay after each hit. The first hit that takes health to zero or below plays the death sound
 * and animation, and makes MissionManager end the mission as a YouKilled loss.
 */
using UnityEngine;

using UnityEngine.UI;

public class PlayerHealthManager : MonoBehaviour {

	public float playerMaxHealth;
	public Image healthBar;
	AudioSource My_AudioSource;
	public AudioClip Heart_Beat,Die_Voice;
	public AnimationClip gotHitAnim;
	public AnimationClip deadAnim;
	float currentHealth = 0;
	public GameObject Blood_on_Screen;
	bool Show_Blood_on_Screen=false;

	void Awake () 
	{
	
	}

	// Use this for initialization
	void Start () {
		My_AudioSource=gameObject.GetComponent<AudioSource>();
		playerMaxHealth = ZombieGameData.playerMaxHealth;
		currentHealth = playerMaxHealth;
		healthBar.fillAmount = currentHealth / playerMaxHealth;
		DeActivateShield();
	}
	
	void OnTriggerEnter(Collider other)
	{
		
	}
	
	void OnTriggerStay(Collider other)
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// DecreaseHealth sets the flag and this clears it, so the overlay shows for one frame per
		// hit.
		if(Show_Blood_on_Screen)
		{
			Blood_on_Screen.SetActive(true);
			Show_Blood_on_Screen=false;
		}
		else
		{
			Blood_on_Screen.SetActive(false);
		}
	}
	
	public void DecreaseHealth(float damage)
	{
		My_AudioSource.PlayOneShot(Heart_Beat);
		currentHealth -= damage;
		Show_Blood_on_Screen=true;
		// The fill is the share of max health left, e.g. 30 of 100 gives 0.3.
		healthBar.fillAmount = currentHealth / playerMaxHealth;
		// Death is handled once: later hits find the mission already over.
		if(currentHealth <= 0 && !MissionManager.Instance.gameOver)
		{
			My_AudioSource.PlayOneShot(Die_Voice);
			if(deadAnim)
			{
				gameObject.GetComponent<Animation>().CrossFade(deadAnim.name);
			}
			MissionManager.Instance.gameoverTag = MissionManager.GameoverTag.YouLost;
			MissionManager.Instance.gameLostReason = ZombieGameData.GameLostReason.YouKilled;
			MissionManager.Instance.Gameover();
		}
	}

	public void IncreaseHealth(float increaseAmount)
	{
		// increaseAmount is a fraction of max health, e.g. 0.25 with a max of 100 adds 25.
		currentHealth += playerMaxHealth * increaseAmount;
		healthBar.fillAmount = currentHealth / playerMaxHealth;
	}

	public float GetCurrentHealth()
	{
		return currentHealth;
	}

	public void ActivateShield()
	{

	}

	public void DeActivateShield()
	{

	}
	
}
