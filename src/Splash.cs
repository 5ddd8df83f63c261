/*
 * Splash countdown. Update sums frame time and decrements countdown from 3 after each full second;
 * at zero it loads the scene at build index 1, roughly three seconds in.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Splash : MonoBehaviour {
    Text countdownText;
    float timeCount = 0;
    int countdown = 3;
    	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        timeCount += Time.deltaTime;
        if (timeCount > 1.0f)
        {
            timeCount = 0;
            countdown -= 1;
            if (countdown <= 0)
            {
                    Debug.Log("goto gamescreen");
                    SceneManager.LoadScene(1);
                   
            }
        }
    }
}
