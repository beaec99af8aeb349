/*
 * Runs the game's scenes through Program.Do, as a user would, and checks several things: the
 * active scene name, which objects are visible, component values, saved PlayerPrefs, and the lines
 * the stubs print for sounds, ads and opened addresses. xUnit makes a new instance for each test,
 * so the constructor deletes the prefs file and redirects console output to a fresh writer before
 * every test. Engine state is static and is not reset here. Each test instead calls Program.Start,
 * directly or through Main or ToShop, and its scene load clears the old objects and routines.
 * ToShop and ToLevels replay the commands that reach the boat shop and the level list.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Drives the start's scenes with its typed commands, as a user does. One class, so tests run one at a time.
public class GameTests
{
    /// <summary>
    /// Holds everything printed, so tests can look for the sound, ad and address lines that the
    /// stubs write.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Removes playerprefs.txt so that coins, volumes, the chosen boat and unlocked levels left
        // by an earlier test start again at their defaults.
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
    }

    static void Do(params string[] commands) => Array.ForEach(commands, Program.Do);

    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Find sees only visible objects, so false means the object is either hidden or not in the
    /// scene.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name);

    /// <summary>
    /// Throws if the object is hidden or absent, since Find then gives null.
    /// </summary>
    static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// Starts over from Splash: "wait 4" (32 frames) passes the splash, and "wait 1" (8 frames) is
    /// enough for the load from Main to finish.
    /// </summary>
    static void ToShop()
    {
        Program.Start();
        Do("wait 4", "click PlayBtn", "wait 1");
    }

    static void ToLevels()
    {
        ToShop();
        Do("click NextBtn");
    }

    [Fact]
    public void SplashSetsVolumesThenOpensMainAfterThreeSeconds()
    {
        Program.Start();
        // That is 23 frames, 2.875 s after the splash started, so Splash is still showing; the
        // next 5 frames take it past 3 s.
        Do("wait 2.9");
        Assert.Equal("Splash", Scene);
        Assert.Equal(1, PlayerPrefs.GetFloat("Sound"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("Music"));
        Do("wait 0.6");
        Assert.Equal("Main", Scene);
    }

    [Fact]
    public void SettingsSlidersSetAndSaveVolumesForTheOtherScenes()
    {
        Program.Start();
        Do("wait 4", "click SettingsBtn");
        Assert.Equal(0.3f, Get<Slider>("MusicSlider").value);
        // Sets the slider and then runs one frame, so a volume taken from the slider in that frame
        // shows up in the next assert.
        Do("slide MusicSlider 0.5");
        Assert.Equal(0.5f, Get<AudioSource>("BGMusic").volume);
        Do("click CloseBtn");
        Assert.False(Shown("SettingPannel"));
        Assert.Contains("ad: Unity ad", output.ToString());
        Do("click PlayBtn", "wait 1");
        // After a scene load that rebuilt every object, the shop's Music still gets the 0.5 saved
        // from the slider.
        Assert.Equal(0.5f, Get<AudioSource>("Music").volume);
    }

    [Fact]
    public void PlayShowsTheLoadingBarAsksAnInterstitialAndOpensTheShop()
    {
        Program.Start();
        Do("wait 4", "click PlayBtn");
        Assert.Contains("sound buttontap plays at volume 1", output.ToString());
        Assert.Contains("ad: interstitial", output.ToString());
        // One frame after the click, the stub's load progress has taken its first 0.3 step.
        Assert.Equal(0.3f, Get<Image>("LoadingBar").fillAmount);
        Do("wait 1");
        Assert.Equal("BoatSelection", Scene);
    }

    [Fact]
    public void RateUsAndLikeUsOpenTheStoreAddresses()
    {
        Program.Start();
        Do("wait 4", "click RateBtn", "click LikeBtn");
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.boatracing", output.ToString());
        Assert.Contains("open https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en", output.ToString());
    }

    [Fact]
    public void EscapeOnTheMainMenuQuits()
    {
        Console.SetIn(new StringReader("wait 4\nkey Escape\nclick PlayBtn\nwait 1\n"));
        // Reads its lines from the StringReader. Once Application.Quit fires, Main stops reading,
        // so the later "click PlayBtn" never runs.
        Program.Main();
        Assert.Equal("Main", Scene);
    }

    [Fact]
    public void ShopShowsOneBoatAtATimeAndHidesTheArrowAtEachEnd()
    {
        ToShop();
        Do("click RightButton");
        Assert.False(Shown("Boat0"));
        Assert.Equal("250 to unlock", Get<Text>("LockInfo").text);
        Assert.True(Shown("BuyBtn"));
        Assert.False(Shown("NextBtn"));
        // The third right click finds RightButton hidden at Boat2, so Do skips it; the third left
        // click at Boat0 is skipped the same way.
        Do("click RightButton", "click RightButton");
        Assert.True(Shown("Boat2"));
        Assert.False(Shown("RightButton"));
        Do("click LeftButton", "click LeftButton", "click LeftButton");
        Assert.True(Shown("Boat0"));
        Assert.True(Shown("NextBtn"));
        Assert.False(Shown("LeftButton"));
    }

    [Fact]
    public void BuyingTakesThePriceAndIsKeptAfterARestart()
    {
        ToShop();
        // Fresh prefs start with 300 coins; Boat1 costs 250 in the scene builder, which leaves 50.
        Assert.Equal("300", Get<Text>("CoinText").text);
        Do("click RightButton", "click BuyBtn");
        Assert.Equal("50", Get<Text>("CoinText").text);
        Assert.True(Shown("ConDia"));
        Do("wait 4");
        Assert.False(Shown("ConDia"));
        // Restarting keeps playerprefs.txt, so the coins and the bought boat are read back from
        // it.
        ToShop();
        Do("click RightButton");
        Assert.Equal("50", Get<Text>("CoinText").text);
        Assert.True(Shown("NextBtn"));
    }

    [Fact]
    public void NotEnoughCoinsShowsItsDialogUntilOk()
    {
        ToShop();
        // Boat2 costs 500, which is more than the 300 coins.
        Do("click RightButton", "click RightButton", "click BuyBtn");
        Assert.True(Shown("NotEDia"));
        Assert.Contains("ad: Chartboost", output.ToString());
        Assert.Equal(300, PlayerPrefs.GetFloat("Coins"));
        Do("click NotEDiaOk");
        Assert.False(Shown("NotEDia"));
    }

    [Fact]
    public void ShopNextSavesTheBoatAndOpensLevelsAndBackOpensMain()
    {
        ToShop();
        Do("click RightButton", "click BuyBtn", "click NextBtn");
        Assert.Equal(1, PlayerPrefs.GetInt("Boat"));
        Assert.Contains("ad: Unity ad", output.ToString());
        Assert.Equal("LevelSelection", Scene);
        ToShop();
        Do("click BackBtn");
        Assert.Equal("Main", Scene);
    }

    [Fact]
    public void LevelsOpenUpToTheSavedUnlockLevelsAndAnOpenOneStartsTheRace()
    {
        // Saved before the scene loads, so the level list reads it when it starts.
        PlayerPrefs.SetInt("UnlockLevels", 2);
        ToLevels();
        Assert.False(Shown("Lock2"));
        Assert.False(Get<Button>("Level3").interactable);
        Assert.True(Shown("Lock3"));
        // Cleared so that the ad check below sees only output from these clicks.
        output.GetStringBuilder().Clear();
        // Level3 is not interactable, so the click is ignored and Levels keeps the default 0 of
        // fresh prefs.
        Do("click Level3");
        Assert.Equal(0, PlayerPrefs.GetInt("Levels"));
        Do("click Level2");
        Assert.Equal(2, PlayerPrefs.GetInt("Levels"));
        Assert.Contains("ad: interstitial", output.ToString());
        Assert.True(Shown("LoadingBar"));
        Do("wait 1");
        Assert.Equal("MyGame", Scene);
    }

    [Fact]
    public void LevelsBackPlaysTheTapAsksAUnityAdAndOpensMain()
    {
        ToLevels();
        output.GetStringBuilder().Clear();
        Do("click BackBtn", "wait 1");
        Assert.Contains("sound buttontap plays", output.ToString());
        Assert.Contains("ad: Unity ad", output.ToString());
        Assert.Equal("Main", Scene);
    }

    [Fact]
    public void RaceFadesInFromBlackAndFadesOutBeforeOpeningMain()
    {
        ToLevels();
        // 0.5 s is 4 frames, so the alpha is checked partway through the fade in.
        Do("click Level0", "wait 0.5");
        Assert.Equal("MyGame", Scene);
        Assert.InRange(Get<Image>("Overlay").color.a, 0.1f, 0.9f);
        Do("wait 1");
        Assert.Equal(0, Get<Image>("Overlay").color.a);
        // 0.75 s is 6 frames, after which the overlay is fully opaque while the scene is still
        // MyGame; 2 more frames open Main.
        Do("click MenuBtn", "wait 0.75");
        Assert.Equal(1, Get<Image>("Overlay").color.a);
        Do("wait 0.25");
        Assert.Equal("Main", Scene);
    }
}
