// The start: plays Unity's part for src/. It builds each scene in code, loads "Splash", then runs
// the typed commands that README.md lists, printing the scene's visible objects after each.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Runs until Application.Quit raises quitting or the input ends. The flag is checked before
    /// each read, so a quit during one command stops the loop before the next line is read.
    /// </summary>
    public static void Main()
    {
        var quit = false;
        Application.quitting += () => quit = true;
        Start();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    public static void Start()
    {
        // These names are the ones passed to LoadScene; a name missing from this table makes the
        // dictionary throw when that scene loads.
        SceneManager.sceneBuilders = new Dictionary<string, Action>
        {
            ["Splash"] = () => new GameObject("Logo").AddComponent<RealActionScript>(),
            ["Main"] = MainScene,
            ["BoatSelection"] = BoatSelectionScene,
            ["LevelSelection"] = LevelSelectionScene,
            ["MyGame"] = MyGameScene
        };
        SceneManager.LoadScene("Splash");
        // LoadScene only schedules the swap, so this single frame (Max(1, round(0 / 0.125)) = 1)
        // is the one in which Splash is built and its Awake and Start are called.
        Do("wait 0");
    }

    public static void Do(string line)
    {
        var words = line.Split(' ');
        // Find sees only visible objects. A click on a hidden or absent name still runs its frame,
        // while a slide on one falls through to unknown command.
        var target = GameObject.Find(words.Length > 1 ? words[1] : "");
        var frames = 1;
        float value = 0;
        if (words.Length == 2 && words[0] == "click")
        {
            // A hidden or non-interactable button takes no click.
            var button = target?.GetComponent<Button>();
            if (button && button.interactable)
            {
                button.onClick.Invoke();
            }
        }
        else if (words.Length == 3 && words[0] == "slide" && target?.GetComponent<Slider>() && float.TryParse(words[2], out value))
        {
            // The value is stored as given, unclamped; anything that reads it does so in the frame
            // that follows.
            target.GetComponent<Slider>().value = value;
        }
        else if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out Input.held))
        {
        }
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out value))
        {
            // Seconds become whole 0.125 s frames: "wait 2.9" gives round(23.2) = 23 frames (2.875
            // s), "wait 0.6" gives round(4.8) = 5, and a value that rounds to 0 still runs one
            // frame.
            frames = Math.Max(1, (int)Math.Round(value / Time.unscaledDeltaTime));
        }
        else
        {
            // A rejected line runs no frame and prints no scene listing.
            Console.WriteLine("unknown command: " + line);
            return;
        }
        for (var i = 0; i < frames; i++)
        {
            PlayerLoop.Frame();
            // Cleared after each frame so that a key press lasts exactly one frame, even during a
            // long wait.
            Input.held = KeyCode.None;
        }
        Console.WriteLine("[" + SceneManager.GetActiveScene().name + "]");
        // Lists only objects visible in the hierarchy, each followed by what Shows gives for its
        // components, in the order they were added.
        foreach (var o in GameObject.FindObjectsOfType<GameObject>())
        {
            Console.WriteLine("  " + o.name + string.Concat(o.GetComponents<Component>().Select(Shows)));
        }
    }

    /// <summary>
    /// Gives one summary per matched component type; unmatched components and interactable buttons
    /// add nothing to the line.
    /// </summary>
    static string Shows(Component component) => component switch
    {
        Text text => " \"" + text.text + "\"",
        Slider slider => " " + slider.value,
        Image image => " fill " + image.fillAmount + " alpha " + image.color.a,
        AudioSource audio => " volume " + audio.volume,
        Button button => button.interactable ? "" : " locked",
        _ => ""
    };

    /// <summary>
    /// Creates a named object, optionally under a parent so that it is hidden along with it, and
    /// returns the added component, which takes the object's name.
    /// </summary>
    static T Make<T>(string name, GameObject parent = null) where T : Component, new() =>
        new GameObject(name) { parent = parent }.AddComponent<T>();

    /// <summary>
    /// Returns the GameObject rather than the Button so the scene builders can store it and hide
    /// it.
    /// </summary>
    static GameObject AddButton(string name, Action onClick, GameObject parent = null)
    {
        var button = Make<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button.gameObject;
    }

    /// <summary>
    /// Fills the Main behaviour's fields before its Awake and Start run, since PlayerLoop.Load
    /// calls the builder first.
    /// </summary>
    static void MainScene()
    {
        var menu = new GameObject("Menu").AddComponent<Main>();
        menu.BGMusic = Make<AudioSource>("BGMusic");
        menu.buttontap = Make<AudioSource>("buttontap");
        AddButton("PlayBtn", menu.PlayButton);
        AddButton("RateBtn", menu.RateUs);
        AddButton("LikeBtn", menu.LikeUs);
        AddButton("SettingsBtn", menu.SettingPannelMethod);
        menu.SettingPannel = new GameObject("SettingPannel");
        menu.MusicSlider = Make<Slider>("MusicSlider", menu.SettingPannel);
        menu.SoundSlider = Make<Slider>("SoundSlider", menu.SettingPannel);
        AddButton("CloseBtn", menu.BackMethod, menu.SettingPannel);
        // Hidden after its children are made; hiding this parent also hides MusicSlider,
        // SoundSlider and CloseBtn.
        menu.SettingPannel.SetActive(false);
        menu.loadingPanel = new GameObject("LoadingPanel");
        menu.loadingbar = Make<Image>("LoadingBar", menu.loadingPanel);
        menu.loadingPanel.SetActive(false);
    }

    static void BoatSelectionScene()
    {
        var shop = new GameObject("Shop").AddComponent<BikeSelectionScript>();
        shop.BackSceenName = "Main";
        shop.NextSceenName = "LevelSelection";
        // Only Boat0 starts visible. UnlockPrice lines up with Cars by index, so Boat1 costs 250
        // and Boat2 costs 500.
        shop.Cars = new[] { new GameObject("Boat0"), new GameObject("Boat1"), new GameObject("Boat2") };
        shop.Cars[1].SetActive(false);
        shop.Cars[2].SetActive(false);
        shop.UnlockPrice = new float[] { 0, 250, 500 };
        shop.LockImg = new GameObject("LockImg");
        shop.LockInfo = Make<Text>("LockInfo", shop.LockImg);
        shop.LockImg.SetActive(false);
        shop.CoinText = Make<Text>("CoinText");
        shop.Music = Make<AudioSource>("Music");
        shop.ConDia = new GameObject("ConDia");
        // Each Ok button passes its own dialog to the shared Ok method.
        AddButton("ConDiaOk", () => shop.Ok(shop.ConDia), shop.ConDia);
        shop.NotEDia = new GameObject("NotEDia");
        AddButton("NotEDiaOk", () => shop.Ok(shop.NotEDia), shop.NotEDia);
        shop.NextBtn = AddButton("NextBtn", shop.SelectButton);
        shop.BuyBtn = AddButton("BuyBtn", shop.Buy);
        // BuyBtn and LeftButton start hidden, to match the first boat at the left end.
        shop.BuyBtn.SetActive(false);
        shop.LeftButton = AddButton("LeftButton", shop.LeftClickMethod);
        shop.LeftButton.SetActive(false);
        shop.RightButton = AddButton("RightButton", shop.RightClickMethod);
        AddButton("BackBtn", shop.BackBtn);
    }

    static void LevelSelectionScene()
    {
        var picker = new GameObject("LevelPicker").AddComponent<LevelManager>();
        picker.TotalLevels = new GameObject[5];
        picker.locks = new GameObject[5];
        for (var i = 0; i < 5; i++)
        {
            // Copied on each pass, because otherwise the lambdas would share the loop variable i
            // and all see 5 once the loop ends.
            var level = i;
            picker.TotalLevels[i] = AddButton("Level" + i, () => picker.levelbtn(level));
            picker.locks[i] = new GameObject("Lock" + i);
        }
        picker.BGMusic = Make<AudioSource>("BGMusic");
        picker.buttontap = Make<AudioSource>("buttontap");
        AddButton("BackBtn", picker.BackButton);
        picker.loadingPanel = new GameObject("LoadingPanel");
        picker.loadingbar = Make<Image>("LoadingBar", picker.loadingPanel);
        picker.loadingPanel.SetActive(false);
    }

    // Stands in for the race scene, which src/ doesn't hold: only its fader.
    static void MyGameScene()
    {
        var fader = new GameObject("Fader").AddComponent<SceneFader>();
        fader.img = Make<Image>("Overlay");
        // Maps times 0 to 1 onto values 0 to 1, and clamps outside that range.
        fader.curve = AnimationCurve.Linear(0, 0, 1, 1);
        AddButton("MenuBtn", () => fader.FadeTo("Main"));
    }
}
