/*
 * Shows the zoom slider and crosshair while the current gun of this object's GunHanddle is
 * zooming, and hides them when it stops. DoZoom copies the slider's value, cut to a whole number,
 * into the gun's IndexZoom and plays the zoom sound.
 */
using UnityEngine;

public class ScrollbarZooming : MonoBehaviour {

	public GameObject slider;
	public GameObject zoomingCrosshair;
	public AudioClip Zoom_Sound;
	AudioSource My_Audio_Source;
	UnityEngine.UI.Slider sliderScript;
	GunHanddle gunHandle;
	int previousValue;

	// Use this for initialization
	void Start ()
	{
		gunHandle = gameObject.GetComponent<GunHanddle>();
		sliderScript = slider.GetComponent<UnityEngine.UI.Slider>();
		previousValue = (int)sliderScript.value;
		slider.SetActive(false);
		zoomingCrosshair.SetActive(false);
		My_Audio_Source=GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Checking slider.activeSelf makes each switch happen once, so the sound plays only when
		// zooming starts.
		if(gunHandle.CurrentGun.Zooming && !slider.activeSelf)
		{
			slider.SetActive(true);
			zoomingCrosshair.SetActive(true);
			My_Audio_Source.PlayOneShot(Zoom_Sound);
		}
		if(!gunHandle.CurrentGun.Zooming && slider.activeSelf)
		{
			slider.SetActive(false);
			zoomingCrosshair.SetActive(false);
		}
	}

	public void DoZoom()
	{
		gunHandle.CurrentGun.IndexZoom = (int)sliderScript.value;
		My_Audio_Source.PlayOneShot(Zoom_Sound);
	}
}
