using UnityEngine;

/// <summary>
/// Base of the parts of an object that a bullet can hit. RootObject is the hit object as a whole;
/// when none is set it is the root of this part's hierarchy.
/// </summary>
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
		Debug.Log(RootObject.name + " hit at " + hit.point);
	}
}
