/*
 * Acts as a startup splash. It resets Sound to 1 and Music to 0.3, then after three seconds loads
 * Main asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RealActionScript : MonoBehaviour
{
    private AsyncOperation async;
    void Awake()
    {
        Time.timeScale = 1;
    }
    void Start()
    {

        Time.timeScale = 1;
        // Runs on every launch, so these levels replace whatever the Main sliders saved earlier.
        PlayerPrefs.SetFloat("Sound", 1);
        PlayerPrefs.SetFloat("Music", 0.3f);
        Invoke("PlayCounter", 3);

    }

    void Update()
    {

    }
    public void PlayCounter()
    {
        StartCoroutine(LoadMainScene());
    }
    IEnumerator LoadMainScene()

    {
        async = SceneManager.LoadSceneAsync("Main");
        Time.timeScale = 1;

        while (!async.isDone)
        {
            // Checks isDone every two seconds rather than every frame.
            yield return new WaitForSeconds(2.0f);
        }


    }
}
