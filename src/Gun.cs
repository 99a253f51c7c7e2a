/*
 * Holds a zoom flag, which Zoom flips, and a zoom index.
 */
using UnityEngine;

public class Gun : MonoBehaviour {
	
	public bool Zooming;
	public int IndexZoom;
	
	public void Zoom(){
		Zooming = !Zooming;
	}
}
