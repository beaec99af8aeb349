/*
 * Builds the level list. Every level button starts disabled with its lock shown, and then the
 * buttons from index 0 up to the saved UnlockLevels value are enabled. Picking a level saves its
 * number under "Levels" and loads MyGame asynchronously while the loading bar follows progress.
 * The back button loads Main the same way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Paired by index: locks[i] is the padlock over TotalLevels[i].
    /// </summary>
    public GameObject[] TotalLevels, locks;

    public GameObject loadingPanel;
    public Image loadingbar;
    public AudioSource BGMusic;
    public AudioSource buttontap;
    private AsyncOperation async;

    void Awake()
    {
        AdManager.instence.InitialAds();
    }
    void Start()
    {
        Time.timeScale = 1;
        BGMusic.volume = PlayerPrefs.GetFloat("Music");
        buttontap.volume = PlayerPrefs.GetFloat("Sound");
        if (TotalLevels.Length > 0)
        {
            for (int i = 0; i < TotalLevels.Length; i++)
            {
                TotalLevels[i].GetComponent<Button>().interactable = false;
                locks[i].SetActive(true);
            }
            // The bound is inclusive, so an UnlockLevels of 2 opens levels 0, 1 and 2. With no
            // saved key GetInt gives 0, so only the first level opens.
            for (int i = 0; i <= PlayerPrefs.GetInt("UnlockLevels"); i++)
            {
                Debug.Log(i);
                TotalLevels[i].GetComponent<Button>().interactable = true;
                locks[i].SetActive(false);
            }
        }
    }

    public void levelbtn(int value)
    {
        PlayerPrefs.SetInt("Levels", value);
          AdManager.instence.ShowInterstitial();
        loadingPanel.SetActive(true);
        StartCoroutine(LoadGameScene());
    }

    IEnumerator LoadGameScene()

    {

        // Progress is copied into the bar once per frame until the load reports done, and the bar
        // is skipped if none is assigned.
        async = SceneManager.LoadSceneAsync("MyGame");
        Time.timeScale = 1;
        while (!async.isDone)
        {
            if (loadingbar)
            {

                loadingbar.fillAmount = async.progress;
            }

            yield return null;
        }


    }

    public void BackButton()
    {
        buttontap.Play();
        AdManager.instence.ShowUnityAd();
        loadingPanel.SetActive(true);
        StartCoroutine(LoadMainScene());
    }

    IEnumerator LoadMainScene()

    {

        // Same loop as LoadGameScene, but it targets the Main scene.
        async = SceneManager.LoadSceneAsync("Main");
        Time.timeScale = 1;
        while (!async.isDone)
        {
            if (loadingbar)
            {

                loadingbar.fillAmount = async.progress;
            }

            yield return null;
        }

    }
}
