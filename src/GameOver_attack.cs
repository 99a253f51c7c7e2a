/*
 * Moves this object forward and upward in its own space each frame until it touches an object
 * named Player, by either trigger or collision. On that contact it sets attack_completed,
 * activates Blood_on_Screen and deactivates itself.
 */
using UnityEngine;

public class GameOver_attack : MonoBehaviour {

    public string check_Game_over = "false";
    public bool attack_completed = false;
    public GameObject Player;
    public GameObject Blood_on_Screen;

    public float speed_forward = 10f;
    public float speed_up = 2f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        if (!attack_completed)
        {
            // At the default speeds it advances 10 units and climbs 2 units per second, scaled by
            // frame time.
            transform.Translate(Vector3.forward * Time.deltaTime * speed_forward);
            transform.Translate(Vector3.up * Time.deltaTime * speed_up);
        }
        else
        {
           
            
       
        }
	}


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {   Debug.Log(other.gameObject.name);
            attack_completed = true;


            Blood_on_Screen.SetActive(true);
          


            gameObject.SetActive(false);
        }
       

    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.name == "Player")
        {
            Debug.Log(other.gameObject.name);

            attack_completed = true;

          
            Blood_on_Screen.SetActive(true);
          
           

           gameObject.SetActive(false);
        }


    }
    

}
