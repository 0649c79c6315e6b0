/*
 * Loads sceneName when Space is pressed, but only while the active scene is named "start".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    bool firstScene = true;
    public string sceneName;

    void Update()
    {
        string currScene = SceneManager.GetActiveScene().name;
        // GetKeyDown fires once per press, not every frame while held.
        if (Input.GetKeyDown(KeyCode.Space) && currScene == "start")
        {   
            firstScene = false;
            SceneManager.LoadScene(sceneName); 
        }
    }
}
