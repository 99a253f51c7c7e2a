/*
 * Loads a scene by name, replacing the currently loaded scene.
 */
using UnityEngine;

public class ScreenChanger : MonoBehaviour {

    public void LoadScene(string name)
    {
        Application.LoadLevel(name);
    }
}
