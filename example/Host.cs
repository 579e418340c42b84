// The host's part, which Unity plays for the game: the two scenes that the scripts load, built
// as their scene files hold them, and the typed commands that drive the stand-in's frames.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Maps each scene name that SceneManager.LoadScene can be given to the method that builds it;
    /// at the end of the frame in which a load was asked for, the engine clears the scene and calls
    /// the builder, so only "Start" and "Main" can be loaded.
    /// </summary>
    public static void RegisterScenes()
    {
        Engine.Scenes["Start"] = BuildStart;
        Engine.Scenes["Main"] = BuildMain;
    }

    /// <summary>type TEXT, click NAME or wait SECONDS [INPUT ...], where INPUT is a key, a button or AXIS=VALUE.</summary>
    public static void Execute(string line)
    {
        // Runs of spaces count as one separator, so "wait   0.5" still gives the two words "wait"
        // and "0.5".
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length > 1 && words[0] == "wait")
        {
            foreach (string input in words.Skip(2))
            {
                string[] axis = input.Split('=');
                // A bare name such as Fire1 or r is held at 1, and AXIS=VALUE holds that value, so
                // Horizontal=-1 gives -1; the invariant culture makes "0.5" parse the same on any
                // machine.
                Input.held[axis[0]] = axis.Length > 1 ? float.Parse(axis[1], CultureInfo.InvariantCulture) : 1;
            }
            // Seconds become whole 0.02-second frames, so wait 2.2 runs 110 frames; the loop stops
            // early once a script asks to quit.
            for (int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.Step); frames > 0 && !Engine.QuitRequested; frames--)
                Engine.Frame();
            // Inputs are held only while this one wait runs, so the next command starts with
            // nothing pressed.
            Input.held.Clear();
            return;
        }
        // Typing only ever goes to the object named ParticipantID, and only while it is active in
        // the loaded scene; in any other scene, field and button stay null and the usage message
        // is printed.
        InputField field = words.Length > 1 && words[0] == "type" ? GameObject.Find("ParticipantID")?.GetComponent<InputField>() : null;
        Button button = words.Length > 1 && words[0] == "click" ? GameObject.Find(words[1])?.GetComponent<Button>() : null;
        if (field != null)
        {
            // The text is everything after the first five characters of the trimmed line, so "type
            // P 01" sets "P 01" with its inner space kept.
            field.text = line.Trim().Substring(5);
            // Setting the text alone notifies no listener, so the end-of-edit listeners are called
            // by hand with the new text.
            field.onEndEdit.Invoke(field.text);
        }
        else if (button != null)
            button.onClick.Invoke();
        else
            Console.WriteLine("cannot do \"" + line + "\" here; commands: type TEXT, click NAME, wait SECONDS [INPUT ...]");
    }

    /// <summary>
    /// The object names here are the ones the commands and tests look up: "type" finds
    /// ParticipantID, and "click" finds StartGame, SelectPredictive or SelectConcurrent. The menu's
    /// fields are filled before the next frame calls its Start.
    /// </summary>
    static void BuildStart()
    {
        MyMenu menu = new GameObject("Menu").AddComponent<MyMenu>();
        menu.subj = new GameObject("ParticipantID").AddComponent<InputField>();
        menu.StartGame = new GameObject("StartGame").AddComponent<Button>();
        menu.SelectPredictive = new GameObject("SelectPredictive").AddComponent<Button>();
        menu.SelectConcurrent = new GameObject("SelectConcurrent").AddComponent<Button>();
        Console.WriteLine("Menu: participant ID (type), buttons SelectPredictive, SelectConcurrent, StartGame (click)");
    }

    static void BuildMain()
    {
        // Both the tag and the name are set, because DestroyByContact finds this object by its tag
        // when it starts.
        GameObject controller = new GameObject("GameController") { tag = "GameController" };
        controller.AddComponent<RandDemo>();
        controller.AddComponent<AudioSource>();
        GameController game = controller.AddComponent<GameController>();
        // The bolt is a prefab that is kept out of the scene, so only its copies fly; it has speed
        // -10 and a 0.3 box.
        GameObject bolt = Moving(Engine.Prefab("EnemyBolt"), -10, 0.3f);
        bolt.tag = "Enemy";
        bolt.AddComponent<DestroyByContact>();
        GameObject asteroid = Enemy("Asteroid", null);
        // The tests rely on these positions: the asteroid fills indexes 0 to 2, EnemyR is at 3,
        // EnemyD at 4, CueR at 5 and CueD at 6.
        game.hazards = new[] { asteroid, asteroid, asteroid, Enemy("EnemyR", bolt), Enemy("EnemyD", bolt), Enemy("CueR", null), Enemy("CueD", null) };
        game.spawnValues = new Vector3(6, 0, 16);
        game.hindiRep = 3;
        game.spawnWait = 0.5f;
        game.startWait = 1;
        game.waveWait = 1;
        game.scoreText = Label("ScoreText");
        game.livesText = Label("LivesText");
        game.gameOverText = Label("GameOverText");
        game.levelText = Label("LevelText");
        game.lvlUp = Label("LevelUpText");
        game.bonusText = Label("BonusText");
        for (int level = 1; level <= 6; level++)
            new GameObject("Background" + level) { tag = "Background" + level };
        new GameObject("BonusLife") { tag = "BonusLife" };
        // The box is centred at z 5 and is 30 by 10 by 36, so it spans x -15 to 15 and z -13 to
        // 23; the spawn depth of 16 lies inside it, and DestroyByBoundary removes whatever leaves
        // it.
        GameObject area = new GameObject("Boundary") { tag = "Boundary" };
        area.transform.position = new Vector3(0, 0, 5);
        area.AddComponent<Collider>().size = new Vector3(30, 10, 36);
        area.AddComponent<DestroyByBoundary>();

        GameObject ship = new GameObject("Player") { tag = "Player" };
        ship.AddComponent<Rigidbody>();
        ship.AddComponent<Collider>();
        PlayerController player = ship.AddComponent<PlayerController>();
        player.speed = 10;
        player.tilt = 4;
        player.boundary = new Boundary { xMin = -6, xMax = 6, zMin = -4, zMax = 8 };
        player.shot1 = Moving(Engine.Prefab("Shot1"), 20, 0.2f);
        player.shot2 = Moving(Engine.Prefab("Shot2"), 20, 0.2f);
        // Shots start from the ship's own transform, because no separate muzzle object is built.
        player.shotSpawn = ship.transform;
        player.fireRate = 0.25f;
    }

    /// <summary>An enemy prefab coming down: a ship firing bolts from itself, or else a tumbling asteroid.</summary>
    static GameObject Enemy(string name, GameObject bolt)
    {
        // Every enemy gets a body, a unit box and a speed of -8, plus a DestroyByContact worth 10
        // points to the shot that hits it.
        GameObject enemy = Moving(Engine.Prefab(name), -8, 1);
        enemy.tag = "Enemy";
        enemy.AddComponent<DestroyByContact>().scoreValue = 10;
        if (bolt == null)
            enemy.AddComponent<RandomRotator>().tumble = 5;
        else
        {
            WeaponController weapon = enemy.AddComponent<WeaponController>();
            weapon.shot = bolt;
            weapon.shotSpawns = new[] { enemy.transform };
            weapon.delay = 0.5f;
            weapon.fireRate = 1.5f;
        }
        return enemy;
    }

    /// <summary>
    /// The prefab is changed in place and returned, and the box is a cube whose side is size, so
    /// size 0.2 gives a 0.2 by 0.2 by 0.2 box.
    /// </summary>
    static GameObject Moving(GameObject prefab, float speed, float size)
    {
        prefab.AddComponent<Rigidbody>();
        prefab.AddComponent<Collider>().size = new Vector3(size, size, size);
        prefab.AddComponent<Mover>().speed = speed;
        return prefab;
    }

    static GUIText Label(string name)
    {
        // The label prints only when its text changes, so repeated writes of the same score stay
        // silent.
        return new GameObject(name).AddComponent<GUIText>();
    }
}
