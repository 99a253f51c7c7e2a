using UnityEngine;

/// <summary>
/// The menu's button object; the store asks it to tell the player that purchases were restored.
/// </summary>
public class ButtonControll_old : MonoBehaviour {

	public GameObject RestorePopUp;

	public void RestorePopUpTxtShow()
	{
		Debug.Log("--Purchases restored--");
		RestorePopUp.SetActive(true);
	}
}
