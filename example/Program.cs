// The start: does the engine's part for one scene of the game's scripts. It builds the scene as the editor
// would, runs Awake and Start, then takes each typed line "Component.Method [argument ...]" as a button's
// click, runs one frame and prints what the player sees.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

    /// <summary>
    /// Every GameObject made by Add, in build order; Start and each frame's messages go through
    /// this list in that order, so objects made by Panel, which are not in it, get no Start, Update
    /// or LateUpdate.
    /// </summary>
    public static List<GameObject> objects;
    /// <summary>
    /// The objects whose active flag Status reports, in this order; it holds the Panel objects and
    /// also the objects of a few scripts added in BuildScene.
    /// </summary>
    public static List<GameObject> panels;
    /// <summary>
    /// Scripts keyed by their type name, such as "GameController"; a second Add of the same type
    /// replaces the first entry.
    /// </summary>
    public static Dictionary<string, Component> scripts;

    /// <summary>
    /// Status is printed once before any input; after that, each line, even an empty or failing
    /// one, is followed by exactly one frame and one status line, until ReadLine returns null at
    /// end of input.
    /// </summary>
    public static void Main() {
        BuildScene();
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null) {
            try {
                Click(line);
            } catch (Exception e) {
                Console.WriteLine(e.Message);
            }
            Frame();
            Console.WriteLine(Status());
        }
    }

    /// <summary>
    /// The lists are made anew, so a second call (as the tests' Launch makes) builds a fresh scene,
    /// and Awake runs inside each AddComponent as the object is added, while Start waits until the
    /// whole scene exists, so any Start can use every instance set by an Awake.
    /// </summary>
    public static void BuildScene() {
        objects = new List<GameObject>();
        panels = new List<GameObject>();
        scripts = new Dictionary<string, Component>();

        Add<DataScript>("Data");
        Add<TutorialStateMachine>("Tutorial").welcomePanel = Panel("WelcomePanel", false);
        InappPurchasesManager shop = Add<InappPurchasesManager>("Shop");
        shop.idItem = new[] { "RemoveAds", "DoubleCoin", "UnlockAll", "2000Coin", "5000Coin", "10000Coin", "20000Coin" };
        shop.removeAdsButton = Panel("RemoveAdsButton", true);
        Add<AdmobManager>("Ads").fullBannerInterval = 30;
        SoundManager sound = Add<SoundManager>("Sound");
        sound.clickSound = sound.gameObject.AddComponent<AudioSource>();
        Add<CharacterSystem>("Characters");
        ScorePanel score = Add<ScorePanel>("Score");
        score.scoreTxt = score.gameObject.AddComponent<Text>();
        UI_Coin coin = Add<UI_Coin>("CoinUI");
        coin.coinTxt = coin.gameObject.AddComponent<Text>();
        Add<PlayerController>("Player");
        Add<CameraScript>("Camera").transform.position = new Vector3(0, 1, -10);
        Add<DetectorCollision>("Detector");
        // A bare 1 by 1 box centred at (5, 0), so a ray from the origin along +x enters it at
        // distance 4.5.
        Add<BoxCollider2D>("Enemy").transform.position = new Vector3(5, 0, 0);
        Add<ControlTimeScale>("TimeButtons");
        Add<HideBannerOnFirstLoad>("BannerHider");
        panels.Add(coin.gameObject);
        panels.Add(Add<HideShowObject>("HideShowObject").gameObject);
        panels.Add(Add<HideShowScript>("HideShowScript").gameObject);
        panels.Add(Add<EffectOneTime>("Effect").gameObject);
        panels.Add(Add<MissAnimationScript>("MissAnimation").gameObject);
        GameController game = Add<GameController>("GameController");
        game.pausePanel = Panel("PausePanel", false);
        game.gameOverPanel = Panel("GameOverPanel", false);
        game.UICoin = coin.gameObject;
        game.delayGameOver = 1;

        // Only objects from Add get Start here, in the order they were added.
        foreach (GameObject gameObject in objects) {
            gameObject.SendMessage("Start");
        }
    }

    public static void Frame() {
        foreach (string message in new[] { "Update", "LateUpdate" }) {
            // All active objects get Update before any gets LateUpdate, and activeSelf is read
            // again at the start of each pass, so an object hidden during Update gets no
            // LateUpdate.
            foreach (GameObject gameObject in objects.Where(o => o.activeSelf)) {
                gameObject.SendMessage(message);
            }
        }
    }

    /// <summary>
    /// The component takes the object's name, which is what hit lists and the panel status print.
    /// </summary>
    static T Add<T>(string name) where T : Component, new() {
        GameObject gameObject = new GameObject(name);
        objects.Add(gameObject);
        T script = gameObject.AddComponent<T>();
        scripts[typeof(T).Name] = script;
        return script;
    }

    static GameObject Panel(string name, bool active) {
        GameObject panel = new GameObject(name);
        panel.SetActive(active);
        panels.Add(panel);
        return panel;
    }

    /// <summary>
    /// A line such as "DetectorCollision.DetectedCollision 0,0 1,0 10" names a registered script, a
    /// public method and exactly as many arguments as that method has parameters.
    /// </summary>
    static void Click(string line) {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) {
            return;
        }
        string[] names = words[0].Split('.');
        Component script = null;
        MethodInfo method = null;
        if (names.Length == 2 && scripts.TryGetValue(names[0], out script)) {
            method = script.GetType().GetMethod(names[1]);
        }
        if (method == null || method.GetParameters().Length != words.Length - 1) {
            Console.WriteLine("No script method " + words[0] + " taking " + (words.Length - 1) + " arguments");
            return;
        }
        // Each word is converted to its parameter's type, so in that example the words become
        // Vector2(0,0), Vector2(1,0) and 10f.
        object[] arguments = method.GetParameters().Select((p, i) => Parse(words[i + 1], p.ParameterType)).ToArray();
        // With DoNotWrapExceptions the method's own exception reaches Main, so its message is
        // printed instead of a TargetInvocationException's.
        object result = method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        // A returned coroutine runs to its end before the frame, a hit array prints as "hits:
        // Enemy at 4.5", and any other non-void result prints through ToString.
        if (result is IEnumerator routine) {
            Run(routine);
        } else if (result is RaycastHit2D[] hits) {
            Console.WriteLine("hits: " + string.Join(", ", hits.Select(hit => hit.collider.name + " at " + hit.distance)));
        } else if (method.ReturnType != typeof(void)) {
            Console.WriteLine(result);
        }
    }

    static object Parse(string word, Type type) {
        if (type == typeof(Vector2)) {
            // A Vector2 is written "x,y" in invariant culture, so "1.5,-2" gives (1.5, -2), and
            // fewer than two numbers throws.
            float[] xy = word.Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
            return new Vector2(xy[0], xy[1]);
        }
        return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
    }

    // A coroutine, waiting out each WaitForSeconds.
    static void Run(IEnumerator routine) {
        // The routine runs on this thread to its end; any other yielded value just moves on, and
        // the sleep is real time, unaffected by Time.timeScale.
        while (routine.MoveNext()) {
            if (routine.Current is WaitForSeconds wait) {
                Thread.Sleep((int)(wait.seconds * 1000));
            }
        }
    }

    /// <summary>
    /// Needs BuildScene first, since it reads the AdmobManager, ScorePanel and UI_Coin instances;
    /// active panels are listed in panels order and "Banner" is added last.
    /// </summary>
    static string Status() {
        IEnumerable<string> showing = panels.Where(p => p.activeSelf).Select(p => p.name);
        if (AdmobManager.Instance.isBannerShowing) {
            showing = showing.Append("Banner");
        }
        return "time " + Time.timeScale + " | showing " + string.Join(", ", showing) + " | score " + ScorePanel.instance.scoreTxt.text + " | coins " + UI_Coin.instance.coinTxt.text;
    }
}
