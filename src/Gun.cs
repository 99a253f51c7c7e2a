using UnityEngine;

/// <summary>
/// A gun the player holds: whether it is zoomed in, and at which of its zoom steps.
/// </summary>
public class Gun : MonoBehaviour {
	
	public bool Zooming;
	public int IndexZoom;
	
	/// <summary>
	/// The zoom button: zooms in, or back out.
	/// </summary>
	public void Zoom(){
		Zooming = !Zooming;
	}
}
