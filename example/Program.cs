// The host's part, as Unity plays it for the scripts in src/: the build list, each scene's objects
// wired as the inspector would, frames, and typed commands turned into the player's taps, keys,
// hits and collisions. Sounds and sprites are blank placeholders named for their use.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part for the game scripts. Scenes and Builders are parallel arrays: Scenes[i] is
/// built by Builders[i]. Each Command line drives the running scene one input or one span of time
/// at a time.
/// </summary>
public static class Program
{
    /// <summary>
    /// The index in this array is the build index. "scene GamePlay" gives index 2, which runs
    /// BuildGamePlay, and SceneManager.LoadScene by name looks its name up here through Engine.
    /// </summary>
    public static readonly string[] Scenes = { "Loading", "MainMenu", "GamePlay", "Demo" };
    static readonly Action[] Builders = { BuildLoading, BuildMainMenu, BuildGamePlay, BuildDemo };

    public static void Main()
    {
        // Scene 0, Loading, starts the game. Reading stops when input ends or when a script's
        // Application.Quit raises HasQuit.
        Start(0);
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
            Command(line);
    }

    public static void Start(int scene)
    {
        // Boot restarts from nothing. It removes every object (kept ones too), clears coroutines,
        // Invokes and pending loads, and sets timeScale and volume back to 1. PlayerPrefs live in
        // a file, so they survive it.
        Engine.Boot(Scenes, Builders, scene);
    }

    public static void Command(string line)
    {
        // The command is echoed so a transcript shows each input above the output it caused.
        Console.WriteLine("> " + line);
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        try
        {
            // The player is looked up anew for each command. In a scene with no object tagged
            // "Player", source is null, and touch and weapon fail with an exception that the catch
            // below reports.
            GameObject player = GameObject.FindWithTag("Player");
            Transform source = player == null ? null : player.transform;
            switch (words[0])
            {
                case "scene":
                    // A name not in Scenes gives index -1, and the command ends in the error line.
                    Start(Array.IndexOf(Scenes, words[1]));
                    break;
                case "wait":
                    // Seconds become whole frames of FrameStep (1/30 s). "wait 1" gives 30 frames,
                    // "wait 0.5" gives 15, and "wait 0.01" rounds to 0, so nothing runs. While
                    // timeScale is 0 the frames still run, but timed waits and agents do not
                    // advance.
                    int frames = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / Engine.FrameStep);
                    for (int i = 0; i < frames && !Engine.HasQuit; i++)
                        Engine.Frame();
                    break;
                case "click":
                    // Each word after the method is parsed as an int and boxed, so Engine.Send can
                    // match int parameters by type. "click X M 3" calls M(3) on X, and a word that
                    // is not a number throws FormatException.
                    Click(Need(words[1]), words[2], words.Skip(3).Select(w => (object)int.Parse(w)).ToArray());
                    break;
                case "key":
                    // The name must be a KeyCode member. Press only arms the key for the next
                    // frame, so scripts see it in Update only after a following "wait".
                    Engine.Press(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "touch":
                    // The named object arrives as the collision's other object.
                    // DontRequireReceiver keeps the command quiet when no player script handles
                    // OnCollisionEnter.
                    player.SendMessage("OnCollisionEnter", new Collision(Need(words[1])), SendMessageOptions.DontRequireReceiver);
                    break;
                case "hit":
                    // One point of damage, with the player as source, is sent only to the named
                    // object's own scripts. A vp_DamageHandler loses 1 health per hit, so the
                    // player's MaxHealth of 10 takes ten hits.
                    Need(words[1]).SendMessage("Damage", new vp_DamageInfo(1f, source), SendMessageOptions.DontRequireReceiver);
                    break;
                case "nade":
                    // The kill is immediate through DieBySource, whatever the object's health.
                    // GetComponent also finds subclasses of vp_DamageHandler, and an object with
                    // none throws NullReferenceException, which is then reported.
                    Need(words[1]).GetComponent<vp_DamageHandler>().DieBySource(source);
                    break;
                case "weapon":
                    // The held weapon's name is set directly, without any switching done by the
                    // game's scripts.
                    player.GetComponent<vp_FPPlayerEventHandler>().CurrentWeaponName.Set(words[1]);
                    break;
                case "show":
                    Show();
                    break;
                default:
                    // A known command with a missing word fails on words[1] or words[2] and is
                    // reported by the catch, not by this usage line.
                    Console.WriteLine("commands: scene NAME, wait SECONDS, click OBJECT METHOD [INT], key KEY, touch OBJECT, hit OBJECT, nade OBJECT, weapon NAME, show");
                    break;
            }
        }
        catch (Exception e)
        {
            // Only failures of the command itself reach here. Exceptions thrown inside script
            // methods called through Engine.Send are logged by Engine, and the frame goes on.
            Console.WriteLine("error: " + e.Message);
        }
    }

    static GameObject Need(string name)
    {
        // Only active objects are searched, in hierarchy order. Hidden panels and the inactive
        // zombie template cannot be targeted, and with several "Zombie(Clone)" objects the first
        // one is used.
        GameObject found = Engine.Find(name);
        if (found == null)
            throw new ArgumentException("no active object " + name);
        return found;
    }

    // A button's OnClick: the public method of a script on the object.
    static void Click(GameObject target, string method, object[] args)
    {
        // GetMethod sees only public methods, of any parameter list. Engine.Send then matches on
        // the argument count and types. If no overload fits, the call does nothing and reports no
        // error. An overloaded name makes GetMethod throw AmbiguousMatchException, which the catch
        // in Command reports.
        MonoBehaviour script = target.GetComponents<MonoBehaviour>().FirstOrDefault(s => s.GetType().GetMethod(method) != null);
        if (script == null)
            throw new ArgumentException(target.name + " has no script with " + method);
        Engine.Send(script, method, args);
    }

    static void Show()
    {
        // Show prints the scene, the time scale and every stored preference, then one line per
        // active object with the state of its UI, animator and position.
        Console.WriteLine("scene " + Scenes[Engine.ActiveScene] + ", timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
        Console.WriteLine("prefs " + string.Join(" ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
        foreach (GameObject o in Engine.ActiveObjects())
        {
            string line = "  " + o.name;
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            Slider slider = o.GetComponent<Slider>();
            Animator animator = o.GetComponent<Animator>();
            if (text != null)
                line += " text \"" + text.text + "\"";
            if (image != null)
                line += " fill " + image.fillAmount.ToString("F2", CultureInfo.InvariantCulture) + " sprite " + (image.sprite == null ? "none" : image.sprite.name);
            if (slider != null)
                line += " slider " + slider.value.ToString("F1", CultureInfo.InvariantCulture);
            if (animator != null)
                line += " animator " + string.Join(" ", animator.values.Select(v => v.Key + "=" + v.Value));
            // Positions are printed only for agents and the menu camera, the objects expected to
            // move.
            if (o.GetComponent<NavMeshAgent>() != null || o.name == "Camera")
                line += " at " + o.transform.position;
            Console.WriteLine(line);
        }
    }

    /// <summary>
    /// Builders run while Engine.building is set, so SetActive here sends nothing. Load wakes every
    /// active object once the builder returns, and objects made inactive wake only when first
    /// switched on.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag };
        if (parent != null)
            o.transform.parent = parent.transform;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// This sets the object's own world position on the ground plane, y = 0. A parent's position is
    /// not added.
    /// </summary>
    static GameObject At(GameObject o, float x, float z)
    {
        o.transform.position = new Vector3(x, 0f, z);
        return o;
    }

    static Text MakeText(string name, GameObject parent = null, string tag = "Untagged")
    {
        return Make(name, parent, true, tag).AddComponent<Text>();
    }

    static GameObject Animated(string name, GameObject parent = null)
    {
        GameObject o = Make(name, parent);
        o.AddComponent<Animator>();
        return o;
    }

    static GameObject Sprited(string name, GameObject parent, string sprite)
    {
        GameObject o = Make(name, parent);
        // A null name leaves the image without a sprite, and Show prints that as "none".
        o.AddComponent<Image>().sprite = sprite == null ? null : new Sprite(sprite);
        return o;
    }

    /// <summary>
    /// Each scene that needs one builds its own preferences object. Its script's Awake points the
    /// static instance at the newest one.
    /// </summary>
    static GameObject PlayerPreference()
    {
        GameObject prefs = Make("PlayerPreference");
        prefs.AddComponent<playerPreferenceManagerScript>();
        return prefs;
    }

    static void BuildLoading()
    {
        Slider slider = Make("Loading").AddComponent<Slider>();
        // With maxValue 100 the slider runs from 0 to 100, and Slider clamps any value outside
        // that range.
        slider.maxValue = 100f;
        slider.gameObject.AddComponent<loading2>().loading = slider;
    }

    static void BuildMainMenu()
    {
        GameObject menuObject = Make("Menu");
        menuObject.AddComponent<AudioSource>();
        mainMenuSceneManagerScript menu = menuObject.AddComponent<mainMenuSceneManagerScript>();
        // The three menu points lie apart on x (0, 10 and -10), each with its own position.
        menu.MainMenuPoint = At(Make("MainMenuPoint", menuObject), 0f, 0f);
        menu.WeaponMenuPoint = At(Make("WeaponMenuPoint", menuObject), 10f, 0f);
        menu.SettingMenuPoint = At(Make("SettingMenuPoint", menuObject), -10f, 0f);
        menu.Camera = Make("Camera");
        menu.MainMenuObject = Make("MainMenuPanel");
        // Hidden panels start inactive, so their scripts get Awake only when they are first shown.
        menu.WeaponMenuObject = Make("WeaponMenu", null, false);
        menu.SelectLevel = Make("SelectLevel", null, false);
        menu.settingMenuObject = Make("Settings", null, false);
        menu.LoadingScreen = Make("LoadingScreen", null, false);
        menu.LoadingText = MakeText("LoadingText", menu.LoadingScreen);
        menu.removeadsButton = Make("RemoveAds");
        // One click clip is shared with the rank panels below.
        menu.ClickSound = new AudioClip("click");
        menu.playerPreference = PlayerPreference();

        GameObject panels = Make("Panels");
        panels.AddComponent<AudioSource>();
        AchievementRankManager ranks = panels.AddComponent<AchievementRankManager>();
        ranks.achievement = Animated("Achievement", panels);
        ranks.rank = Animated("Rank", panels);
        ranks.credit = Animated("Credit", panels);
        ranks.Earncoin = Animated("EarnCoin", panels);
        ranks.ClickSound = menu.ClickSound;

        AchievementScript achievements = Make("Achievements").AddComponent<AchievementScript>();
        achievements.playerPreference = menu.playerPreference;
        achievements.tick = new Sprite("tick");
        // The 14 entries are named Achievement1 to Achievement14, and each holds a "Lock" image
        // with the "lock" sprite.
        achievements.achievements = Enumerable.Range(1, 14).Select(i =>
        {
            GameObject achievement = Make("Achievement" + i, achievements.gameObject);
            Sprited("Lock", achievement, "lock");
            return achievement;
        }).ToArray();

        Item_purchased shop = Make("Shop").AddComponent<Item_purchased>();
        // This field gets the "Coins" text, a child of the shop.
        shop.playerPreference = MakeText("Coins", shop.gameObject);
    }

    static void BuildGamePlay()
    {
        // One preferences object is shared by the ammo script and the game-over dialog.
        GameObject prefs = PlayerPreference();

        // The "Player" tag is what FindWithTag in Command and pause.plyr look for.
        GameObject player = Make("Player", null, true, "Player");
        player.AddComponent<vp_FPPlayerDamageHandler>().MaxHealth = 10f;
        player.AddComponent<vp_FPInput>();
        player.AddComponent<vp_FPPlayerEventHandler>().CurrentWeaponName.Set("1Pistol");
        vp_PlayerInventory inventory = player.AddComponent<vp_PlayerInventory>();
        // Four unit banks, all with a Count of 0, for the inventory's ammo types.
        foreach (string bank in new[] { "Bullet", "MachinegunBullet", "ShotgunShell", "Grenade" })
            inventory.InternalUnitBanks.Add(new vp_UnitBankInstance(new vp_UnitType(bank)));
        ammoAddScript ammo = player.AddComponent<ammoAddScript>();
        ammo.playerPreference = prefs;
        ammo.coins = MakeText("Golds");
        ammo.coinSound = new AudioClip("coin");
        player.AddComponent<AudioSource>();
        player.AddComponent<LevelTrigger>();
        player.AddComponent<Rigidbody>();
        Make("All Audio Sources", player);

        GameObject controller = Make("GamePlayController");
        GamePlayControllerScript spawner = controller.AddComponent<GamePlayControllerScript>();
        spawner.Player = player;
        // There are two player spawn points, at x 0 and x 200.
        spawner.PlayerSpawnPoints = new[] { At(Make("PlayerSpawn0", controller), 0f, 0f), At(Make("PlayerSpawn1", controller), 200f, 0f) };
        // The six rows are (x, z) offsets from a player spawn point.
        float[,] offsets = { { 10f, 0f }, { 0f, 15f }, { -20f, 0f }, { 0f, -25f }, { 30f, 0f }, { 12f, 12f } };
        spawner.EnemySpawnPoints = spawner.PlayerSpawnPoints.Select((point, i) =>
        {
            // Each enemy group sits at its spawn point's x, with z 0, and its six points add the
            // offsets. For spawn 1 at x 200, row 2 gives (180, 0, 0) and row 5 gives (212, 0, 12).
            GameObject group = At(Make("EnemySpawn" + i, controller), point.transform.position.x, 0f);
            for (int k = 0; k < offsets.GetLength(0); k++)
                At(Make("EnemySpawn" + i + "_" + k, group), point.transform.position.x + offsets[k, 0], offsets[k, 1]);
            return group;
        }).ToArray();

        GameObject diversions = Make("Diversions");
        // The template hangs under an inactive "Prefabs" root, so it never wakes itself. Its own
        // activeSelf stays true, so an Instantiate copy, which has no parent, is active and wakes
        // at once.
        GameObject zombie = Make("Zombie", Make("Prefabs", null, false));
        EnemyTarget enemy = zombie.AddComponent<EnemyTarget>();
        enemy.MaxHealth = 3f;
        enemy.dieSound = new AudioClip("zombie death");
        // There are eight diversion points, at x 0, 5, …, 35 and z 40. Component.Clone copies
        // memberwise, so every clone shares this same array.
        enemy.Diversion = Enumerable.Range(0, 8).Select(k => At(Make("Diversion" + k, diversions), 5f * k, 40f)).ToArray();
        zombie.AddComponent<NavMeshAgent>();
        zombie.AddComponent<Animator>();
        zombie.AddComponent<AudioSource>();
        Make("Body", zombie).AddComponent<vp_SurfaceIdentifier>();
        spawner.ZombiePrefab = zombie;

        GameScoreManagerScript score = controller.AddComponent<GameScoreManagerScript>();
        score.Player = player;
        score.TimeText = MakeText("Time");
        score.ZombiesText = MakeText("Kills");
        score.ScoreText = MakeText("Score");

        GameObject managerObject = Make("GameManager");
        GameManager manager = managerObject.AddComponent<GameManager>();
        // There are twelve player positions, at x 0 to 110 in steps of 10 and z -10, one for each
        // level built below.
        manager.PlayerPos = Enumerable.Range(0, 12).Select(i => At(Make("PlayerPos" + i, managerObject), 10f * i, -10f)).ToArray();
        // Each level holds three children tagged "Level", "enem" and "ship", reachable through
        // those tags.
        manager.levels = Enumerable.Range(0, 12).Select(i =>
        {
            GameObject level = Make("Level" + i, managerObject);
            Make("Ring", level, true, "Level");
            Make("Enemy", level, true, "enem");
            Make("Ship", level, true, "ship");
            return level;
        }).ToArray();
        manager.PauseDialogue = Make("PauseDialog", managerObject);
        manager.LevelCompleteDialogue = Make("LevelComplete", managerObject);
        manager.exitGameDialague = Make("ExitDialog", managerObject);
        manager.gameOverDialogue = Make("GameOver", managerObject);
        GameOverDialogScript over = manager.gameOverDialogue.AddComponent<GameOverDialogScript>();
        // The game-over dialog reads the same Time, Score and Kills texts that the score manager
        // writes.
        over.GameTime = score.TimeText;
        over.GameScoreText = score.ScoreText;
        over.GameZombiesKilled = score.ZombiesText;
        over.DialogTimeText = MakeText("DialogTime", manager.gameOverDialogue);
        over.DialogScoreText = MakeText("DialogScore", manager.gameOverDialogue);
        over.DialogZombiesKilled = MakeText("DialogKills", manager.gameOverDialogue);
        over.DialogCoinsText = MakeText("DialogCoins", manager.gameOverDialogue);
        over.Golds = MakeText("DialogGolds", manager.gameOverDialogue);
        over.currentRank = MakeText("DialogRank", manager.gameOverDialogue);
        // The progress bars are images without a sprite, and Show prints their fillAmount.
        over.DialogRankProgress = Sprited("RankBar", manager.gameOverDialogue, null);
        over.DialogAchievementProgress = Sprited("AchievementBar", manager.gameOverDialogue, null);
        over.playerPreference = prefs;

        // No field holds the Cash text, so it is reachable only through its "score" tag.
        MakeText("Cash", null, "score");

        GameOverPauseManagerScript pauser = Make("PauseManager").AddComponent<GameOverPauseManagerScript>();
        // The pause menu and the loading screen start hidden under the pause manager.
        pauser.pauseMenu = Make("PauseMenu", pauser.gameObject, false);
        pauser.LoadingScreen = Make("LoadingScreen", pauser.gameObject, false);
        pauser.LoadingText = MakeText("LoadingText", pauser.LoadingScreen);
        pauser.Objective = Animated("Objective", pauser.gameObject);

        Archievement_script hint = Make("Hint").AddComponent<Archievement_script>();
        hint.hintpanel = Make("HintPanel", hint.gameObject);
    }

    static void BuildDemo()
    {
        GameObject root = Make("Tutorial");
        GameDemoManagerScript tutorial = root.AddComponent<GameDemoManagerScript>();
        // The tutorial player carries no "Player" tag, so in Demo the touch and weapon commands
        // find no player and fail. Its input script starts disabled.
        tutorial.Player = Make("Player", root);
        tutorial.Player.AddComponent<vp_FPInput>().enabled = false;
        // Every control and its arrow start hidden.
        tutorial.Joystick = Make("Joystick", root, false);
        tutorial.ShootButton = Make("ShootButton", root, false);
        tutorial.reloadButton = Make("ReloadButton", root, false);
        tutorial.chanageButton = Make("ChangeButton", root, false);
        tutorial.purchaseButton = Make("PurchaseButton", root, false);
        tutorial.arrowJoystick = Make("ArrowJoystick", root, false);
        tutorial.arrowShootButton = Make("ArrowShootButton", root, false);
        tutorial.arrowreloadButton = Make("ArrowReloadButton", root, false);
        tutorial.arrowchanageButton = Make("ArrowChangeButton", root, false);
        tutorial.arrowpurchaseButton = Make("ArrowPurchaseButton", root, false);
        tutorial.TouchPanel = Make("TouchPanel", root, false);
        tutorial.Dialog = Animated("Dialog", root);
        MakeText("Text", tutorial.Dialog);
    }
}
