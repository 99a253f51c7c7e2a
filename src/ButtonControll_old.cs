/*
 * Logs the restore and shows RestorePopUp, which must already be assigned.
 */
using UnityEngine;

public class ButtonControll_old : MonoBehaviour {

	public GameObject RestorePopUp;

	public void RestorePopUpTxtShow()
	{
		Debug.Log("--Purchases restored--");
		RestorePopUp.SetActive(true);
	}
}
