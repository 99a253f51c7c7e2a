/*
 * A base hit handler. Awake sets RootObject to the top of the hierarchy when it is unset, and
 * OnHit, which subclasses override, only logs that root's name.
 */
using UnityEngine;

public class AS_BulletHiter : MonoBehaviour {
	
	public GameObject RootObject;
	public AudioClip HitSound;
	
	void Awake(){
		if(RootObject==null){
			RootObject = transform.root.gameObject;
		}
	}
	
	public void AddAudio(Vector3 point){
		AudioSource.PlayClipAtPoint(HitSound,point);
	}
	
	public virtual void OnHit(RaycastHit hit,AS_Bullet bullet){
		Debug.Log(RootObject.name + " hit");
	}
}
