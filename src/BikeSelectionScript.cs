/*
 * Drives a vehicle-picking screen. Cars holds the models and UnlockPrice holds the cost at the
 * same index, while counter marks the model on show. The arrow handlers step counter, swap which
 * model is active, and show either the buy button or the next button depending on a PlayerPrefs
 * flag for that model. Buy spends the saved coins and sets that flag, and SelectButton stores the
 * chosen index and loads the next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BikeSelectionScript : MonoBehaviour
{
    public string BackSceenName, NextSceenName;
    public GameObject[] Cars;
    /// <summary>
    /// Read with the same index as Cars, so it needs at least as many entries as Cars.
    /// </summary>
    public float[] UnlockPrice;

    public GameObject LockImg;
    public Text LockInfo;
    public GameObject NextBtn, BuyBtn,LeftButton,RightButton,ConDia,NotEDia;

    public Text CoinText;
    float coins;
    bool WalkNow;
    /// <summary>
    /// Starts at 0, so the first model counts as the shown one until an arrow is pressed.
    /// </summary>
    private int counter;
    float distance;
    public AudioSource Music;

    void Start()
    {
        Time.timeScale = 1;
        AdManager.instence.InitialAds();
        Music.volume = PlayerPrefs.GetFloat("Music");

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        ConDia.SetActive(false);
        NotEDia.SetActive(false);

        // A first visit seeds 300 coins.
        if (!PlayerPrefs.HasKey("Coins"))
        {
            PlayerPrefs.SetFloat("Coins", 300);
        }
        coins = PlayerPrefs.GetFloat("Coins");

        // Marks the first model as owned on every start, so it never shows the lock. A model's
        // ownership key is its GameObject name, so two models with the same name share one flag.
        PlayerPrefs.SetInt(Cars[0].name, 1);
        CoinText.text = coins.ToString();
    }
    int limit = 500;
    void Update()
    {
    }
    public void RightClickMethod()
    {
        Cars[counter].SetActive(false);
        counter++;
        Cars[counter].SetActive(true);

        LockInfo.text = UnlockPrice[counter].ToString() + " to unlock";

        // A stored 0 means locked, and GetInt also returns 0 for a key never saved, so a model
        // that was never bought shows as locked.
        if (PlayerPrefs.GetInt(Cars[counter].name) == 0)
        {
            LockImg.SetActive(true);
            BuyBtn.SetActive(true);
            NextBtn.SetActive(false);
        }
        else
        {
            LockImg.SetActive(false);
            NextBtn.SetActive(true);
            BuyBtn.SetActive(false);
        }

        LeftButton.SetActive(true);
        // Hiding the right arrow on the last index keeps the UI from stepping counter past the end
        // of Cars.
        if (counter == Cars.Length - 1)
        {
            RightButton.SetActive(false);
        }
    }
    public void LeftClickMethod()
    {
        Cars[counter].SetActive(false);
        counter--;
        Cars[counter].SetActive(true);

        LockInfo.text = UnlockPrice[counter].ToString() + " to unlock";

        if (PlayerPrefs.GetInt(Cars[counter].name) == 0)
        {
            LockImg.SetActive(true);
            BuyBtn.SetActive(true);
            NextBtn.SetActive(false);
        }
        else
        {
            LockImg.SetActive(false);
            NextBtn.SetActive(true);
            BuyBtn.SetActive(false);
        }

        RightButton.SetActive(true);
        // Hiding the left arrow at index 0 keeps counter from going negative through the UI.
        if (counter == 0)
        {
            LeftButton.SetActive(false);
        }
    }

    public void SelectButton()
    {
        // The chosen index is saved under the key "Boat" for the next scene to read.
        PlayerPrefs.SetInt("Boat", counter);
        AdManager.instence.ShowUnityAd();
        SceneManager.LoadScene(NextSceenName);
    }

    public void BackBtn()
    {
        SceneManager.LoadScene(BackSceenName);
    }

    public void Buy()
    {
        // For example, with 300 coins and a price of 500 the not-enough dialog opens and nothing
        // is spent. With a price of 200, 100 coins are saved and the model unlocks.
        if (coins < UnlockPrice[counter])
        {
            AdManager.instence.ShowChartBoost();
            NotEDia.SetActive(true);
        }
        else
        {
            ConDia.SetActive(true);
            coins = coins - UnlockPrice[counter];
            PlayerPrefs.SetInt(Cars[counter].name, 1);
            PlayerPrefs.SetFloat("Coins", coins);
            CoinText.text = coins.ToString();

            LockImg.SetActive(false);
            NextBtn.SetActive(true);
            BuyBtn.SetActive(false);

            // Closes the confirmation dialog four seconds later through Fade.
            Invoke("Fade", 4);
        }
    }

    void Fade()
    {
        ConDia.SetActive(false);
    }

    /// <summary>
    /// Closes whichever dialog the button passes in, so one handler serves both dialogs.
    /// </summary>
    public void Ok(GameObject dialog)
    {
        dialog.SetActive(false);
    }

}
