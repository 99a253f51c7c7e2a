/*
 * Hides its own GameObject timeToHide seconds after Start when autoHide is set; HideObject hides
 * objectToHide whenever it is called.
 */
using UnityEngine;
using System.Collections;

public class ObjectHider : MonoBehaviour {

	public GameObject objectToHide;

	public bool autoHide = true;

	public float timeToHide = 2;

	// Use this for initialization
	void Start ()
	{
		if(autoHide)
			StartCoroutine(HideMe());
	}

	IEnumerator HideMe()
	{
		yield return new WaitForSeconds(timeToHide);
		gameObject.SetActive(false);
	}

	public void HideObject()
	{
		objectToHide.SetActive(false);
	}

}
