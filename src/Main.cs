/*
 * Runs the main menu. Two sliders set the music and button-sound volumes, which are saved as
 * "Music" and "Sound" for the other screens to read. Play loads BoatSelection asynchronously
 * behind a loading panel, other buttons open store pages or a settings panel, and Escape quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Main : MonoBehaviour
{
    /// <summary>
    /// Set only by the first Main to wake, so later copies leave it pointing at the first.
    /// </summary>
    public static Main instance;
    public GameObject loadingPanel;
    public Slider MusicSlider, SoundSlider;
    public GameObject SettingPannel;
    public AudioSource BGMusic;
    public AudioSource buttontap;
    public Image loadingbar;
    private AsyncOperation async;
    void Awake()
    {
        AdManager.instence.InitialAds();
        if (instance == null)
        {
            instance = this;
        }
    }
    void Start()
    {
        Time.timeScale = 1;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Seeds the sliders from the saved values before the volumes are copied from them.
        MusicSlider.value = PlayerPrefs.GetFloat("Music");
        SoundSlider.value = PlayerPrefs.GetFloat("Sound");

        BGMusic.volume = MusicSlider.value;
        buttontap.volume = SoundSlider.value;
    }
    void Update()
    {
        BGMusic.volume = MusicSlider.value;
        buttontap.volume = SoundSlider.value;

        // Saving the slider values every frame keeps any change stored without a separate save
        // step. Reading them straight back returns the same values.
        PlayerPrefs.SetFloat("Music", MusicSlider.value);
        PlayerPrefs.SetFloat("Sound", SoundSlider.value);

        MusicSlider.value = PlayerPrefs.GetFloat("Music");
        SoundSlider.value = PlayerPrefs.GetFloat("Sound");

        // GetKey is true on every frame the key is held, not only the first one.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void PlayButton()
    {
        
        buttontap.Play();
        loadingPanel.SetActive(true);
        StartCoroutine(LoadScene());
        // The coroutine has already started the async load before this call, and the scene loads
        // over the following frames.
        AdManager.instence.ShowInterstitial();
    }
    public void RateUs()
    {
        buttontap.Play();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.boatracing");
    }

    public void LikeUs()
    {
        buttontap.Play();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
    }

    public void SettingPannelMethod()
    {
        buttontap.Play();
        SettingPannel.SetActive(true);
    }

    public void BackMethod()
    {
        buttontap.Play();
        SettingPannel.SetActive(false);
        AdManager.instence.ShowUnityAd();
    }

    IEnumerator LoadScene()
    {

        async = SceneManager.LoadSceneAsync("BoatSelection");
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
