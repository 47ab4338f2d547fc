// The example host: it does the engine's part, loading scenes, running frames and passing typed input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Name of the loaded scene; Print shows it and prints the fighter lines only when it is
    /// "Arena".
    /// </summary>
    static string scene;

    /// <summary>
    /// Each input line is one command: "press X" holds button X down for one frame, "frame N" runs
    /// N frames, and anything else is sent to every scene object as a method name with an optional
    /// argument. For example, "LoadLevel MainMenu" calls LoadLevel("MainMenu").
    /// </summary>
    public static void Main()
    {
        Load("Splash");
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // The limit of 2 keeps everything after the first word as one argument, so "LoadLevel
            // Main Menu" passes "Main Menu".
            string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // "press" and "frame" both need a second word; "frame" also needs that word to parse
            // as an integer.
            if (words[0] == "press") Press(words[1]);
            else if (words[0] == "frame") for (int i = int.Parse(words[1]); i > 0; i--) Frame();
            else Send(words[0], words.Length > 1 ? words[1] : null);
            // A scene request is only acted on after the whole command, so all frames of "frame
            // 10" run in the old scene even if a load was asked for in the first one.
            if (SceneManager.requested != null) Load(SceneManager.requested);
            Print();
        }
    }

    /// <summary>
    /// Clearing the request first stops the scene that just loaded from being loaded again after
    /// the next command.
    /// </summary>
    public static void Load(string name)
    {
        SceneManager.requested = null;
        scene = name;
        GameObject.scene.Clear();
        if (name == "Splash") new GameObject("Splash").AddComponent<Splash>();
        if (name == "MainMenu") new GameObject("MainMenu").AddComponent<MainMenu>();
        if (name == "Arena")
        {
            // The AI and Peasant objects are templates. The Clear below drops them from the scene
            // list, so frames and Print never reach them, and they stay reachable only through
            // spawner.ai and crowd.peasant.
            GameObject ai = new GameObject("AI");
            ai.AddComponent<Character>();
            ai.AddComponent<AIBrain>();
            // The array points at the template's own Renderer, so Instantiate repoints it at each
            // copy's Renderer.
            ai.AddComponent<CharacterCustomise>().renderers = new[] { ai.AddComponent<Renderer>() };
            GameObject peasant = new GameObject("Peasant");
            peasant.AddComponent<Peasant>().limbs = new[] { peasant.AddComponent<Renderer>() };
            peasant.AddComponent<Animator>();
            GameObject.scene.Clear(); // the prefabs are not scene objects

            new GameObject("Arena").AddComponent<ArenaController>();
            GameObject pauseMenu = new GameObject("PauseMenu");
            pauseMenu.AddComponent<PauseMenu>();
            pauseMenu.AddComponent<Animator>();
            Effects effects = new GameObject("Effects").AddComponent<Effects>();
            effects.bloodParts = new GameObject("Blood").AddComponent<ParticleSystem>();
            effects.sparkFX = new GameObject("Sparks").AddComponent<ParticleSystem>();
            TeamSpawner spawner = new GameObject("Teams").AddComponent<TeamSpawner>();
            spawner.ai = ai;
            spawner.matA = new Material { name = "Blue" };
            spawner.matB = new Material { name = "Red" };
            CrowdController crowd = new GameObject("Crowd").AddComponent<CrowdController>();
            crowd.peasant = peasant;
            // one group on each side of the arena, the far one turned to face it
            crowd.groups = new[] { new GameObject("Near").transform, new GameObject("Far").transform };
            // The near group sits at z -10 facing +z. The far group sits at z 20, turned to face
            // -z, back toward the arena.
            crowd.groups[0].position = new Vector3(-7, 0, -10);
            crowd.groups[1].position = new Vector3(7, 0, 20);
            crowd.groups[1].rotation = Quaternion.LookRotation(new Vector3(0, 0, -1));
            crowd.skins = new[] { new Material { name = "Skin1" }, new Material { name = "Skin2" } };
        }
        // Start is sent only once every object and field above is set, so any Start can rely on
        // them.
        Send("Start");
    }

    // a click or an engine call, sent to every object of the scene
    public static void Send(string method, object value = null)
    {
        // Iterating a snapshot means objects created during this message, such as those spawned in
        // Start, do not receive it, and the list can grow without breaking the loop.
        foreach (GameObject g in GameObject.scene.ToArray()) g.SendMessage(method, value);
    }

    public static void Frame()
    {
        // Every frame is a fixed 1/60 s of unscaled time, whatever Time.timeScale is.
        Time.unscaledDeltaTime = 1 / 60f;
        Send("FixedUpdate");
        Send("Update");
    }

    // the button is down for one frame
    public static void Press(string button)
    {
        Input.buttonsDown.Add(button);
        Frame();
        // Clearing after the single frame makes GetButtonDown true for that frame only.
        Input.buttonsDown.Clear();
    }

    static void Print()
    {
        Console.WriteLine($"{scene}: timeScale {Time.timeScale:F2}, pause {ArenaController.pause}, cursor {Cursor.lockState}"
            + (Application.quitAsked ? ", quit asked" : "") + (Application.openedURL != null ? ", opened " + Application.openedURL : ""));
        if (scene != "Arena") return;
        // Only scene objects are listed, so the template fighter never prints.
        foreach (Character c in GameObject.FindObjectsOfType<Character>())
        {
            Character target = c.GetComponent<AIBrain>().target;
            Console.WriteLine($"  {c.GetComponent<Renderer>().sharedMaterial.name} fighter at {c.transform.position}, target {(target == null ? "none" : target.transform.position.ToString())}");
        }
        Console.WriteLine($"  peasants: {GameObject.FindObjectsOfType<Peasant>().Length}");
    }
}
