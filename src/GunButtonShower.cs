/*
 * Keeps shop buttons for guns two through six in step with saved purchase flags by reading
 * PlayerPrefs strings every frame. For each gun, a stored "true" hides its buy button and lock
 * overlay, and a stored "false" shows them.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunButtonShower : MonoBehaviour
{
    public GameObject Gun2BuyBtn;
    public GameObject Gun2Lock;
    public GameObject Gun2Select;
    public GameObject Gun3BuyBtn;
    public GameObject Gun3Lock;
    public GameObject Gun3Select;
    public GameObject Gun4BuyBtn;
    public GameObject Gun4Lock;
    public GameObject Gun4Select;
    public GameObject Gun5BuyBtn;
    public GameObject Gun5Lock;
    public GameObject Gun5Select;
    public GameObject Gun6BuyBtn;
    public GameObject Gun6Lock;
    public GameObject Gun6Select;
    public GameObject startButton;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The comparison is exact and case-sensitive, so only "true" or "false" change anything.
        // An absent key reads back as an empty string, which matches neither check and leaves both
        // objects in whatever state the scene last had.
        if(PlayerPrefs.GetString("GunTwoBuyed") == "true")
        {
            Gun2BuyBtn.SetActive(false);
            Gun2Lock.SetActive(false);
        }
        // Polling every frame means a purchase saved elsewhere shows up on the next frame, with no
        // explicit refresh call.
        if(PlayerPrefs.GetString("GunTwoBuyed") == "false")
        {
            Gun2BuyBtn.SetActive(true);
            Gun2Lock.SetActive(true);
        }
        if(PlayerPrefs.GetString("GunThreeBuyed") == "true")
        {
            Gun3BuyBtn.SetActive(false);
            Gun3Lock.SetActive(false);
        }
        if(PlayerPrefs.GetString("GunThreeBuyed") == "false")
        {
            Gun3BuyBtn.SetActive(true);
            Gun3Lock.SetActive(true);
        }
        if(PlayerPrefs.GetString("GunFourBuyed") == "true")
        {
            Gun4BuyBtn.SetActive(false);
            Gun4Lock.SetActive(false);
        }
        if(PlayerPrefs.GetString("GunFourBuyed") == "false")
        {
            Gun4BuyBtn.SetActive(true);
            Gun4Lock.SetActive(true);
        }
        if(PlayerPrefs.GetString("GunFiveBuyed") == "true")
        {
            Gun5BuyBtn.SetActive(false);
            Gun5Lock.SetActive(false);
        }
        if(PlayerPrefs.GetString("GunFiveBuyed") == "false")
        {
            Gun5BuyBtn.SetActive(true);
            Gun5Lock.SetActive(true);
        }
        if(PlayerPrefs.GetString("GunSixBuyed") == "true")
        {
            Gun6BuyBtn.SetActive(false);
            Gun6Lock.SetActive(false);
        }
        // Gun six follows the same rule as the others.
        if(PlayerPrefs.GetString("GunSixBuyed") == "false")
        {
            Gun6BuyBtn.SetActive(true);
            Gun6Lock.SetActive(true);
        }
    }
}
