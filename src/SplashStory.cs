/*
 * Logs a Scene_0 event, then loads the main menu after DelayInScene seconds (5 by default).
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashStory : MonoBehaviour {

    public float DelayInScene = 5f;

	// Use this for initialization
	void Start () {
       
        DMAD.Instance.LogEvent("Scene_0");

        Invoke("NextScene", DelayInScene);
    }

    public void NextScene()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
