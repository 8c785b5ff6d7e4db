// The start: plays the engine's part for the scripts in src/. It loads each scene's objects, reads
// one line of standard input a frame (keys held, axes, triggers), and prints what happened.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps one scene at a time in static state: load fills the object list, frame and report read it
/// through find and send, and run drives them line by line.
/// </summary>
public static class engine_host
{
    /// <summary>
    /// The name given to the last load. report prints it first and shows positions only when it is
    /// "level1".
    /// </summary>
    static string scene;
    /// <summary>
    /// The current scene's objects in creation order. send walks them in that order, and find
    /// returns the first one with a matching name.
    /// </summary>
    static List<GameObject> objects = new List<GameObject>();

    public static int Main()
    {
        return run(Console.In, "menu");
    }

    public static int run(TextReader input, string first_scene)
    {
        // Makes axis parsing and the F2 output in report use a dot for decimals on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Sixty frames make one second, so a "*60" line covers one second of play.
        Time.deltaTime = 1f / 60f;
        // Reset here, as well as the quit flag below, so a second call to run (one per test) does
        // not inherit the last run's keys or stop.
        Input.held = new HashSet<KeyCode>();
        Application.quit_asked = false;
        load(first_scene);
        string line;
        while ((line = input.ReadLine()) != null)
        {
            HashSet<KeyCode> keys = new HashSet<KeyCode>();
            Dictionary<string, float> axes = new Dictionary<string, float>();
            List<string[]> triggers = new List<string[]>();
            bool air = false;
            int frames = 1;
            // "W Vertical=1 *60" gives key W, axis Vertical 1 and 60 frames. "enter:marker" gives
            // the trigger ["enter","marker"]. Any word that matches no branch, such as an unknown
            // key name, is dropped.
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                // Splits on both signs at once, so "climb=1" gives ["climb","1"] and "stay:ladder"
                // gives ["stay","ladder"].
                string[] parts = word.Split('=', ':');
                if (word.StartsWith("*"))
                {
                    frames = int.Parse(word.Substring(1));
                }
                else if (word == "air")
                {
                    air = true;
                }
                else if (word.Contains('='))
                {
                    // When the same axis appears twice on a line, the later value wins.
                    axes[parts[0]] = float.Parse(parts[1]);
                }
                else if (word.Contains(':'))
                {
                    triggers.Add(parts);
                }
                else if (Enum.TryParse(word, out KeyCode key))
                {
                    keys.Add(key);
                }
            }
            // Every frame of a line gets the same keys, axes and triggers. From the second frame
            // on, held_before is the same set as held, so GetKeyDown is true at most once per
            // line, and only if the previous line did not hold that key.
            for (int i = 0; i < frames; i++)
            {
                Input.held_before = Input.held;
                Input.held = keys;
                Input.axes = axes;
                // A quit returns before report, so a quitting line prints only "quit" and the rest
                // of the input is never read.
                if (frame(triggers, air))
                {
                    Console.WriteLine("quit");
                    return 0;
                }
            }
            // One status line per input line, after all of its frames.
            report();
        }
        return 0;
    }

    // Drops the old scene's objects, makes the new one's and sends Start to each.
    static void load(string name)
    {
        scene = name;
        // Cleared so that the request that led to this load is not carried out again after the
        // next frame.
        SceneManager.scene_asked = null;
        objects.Clear();
        // Any other name leaves the scene empty, so report prints just the name and the lives.
        if (name == "menu")
        {
            add(name).AddComponent<menu_script>();
        }
        else if (name == "intro")
        {
            add(name).AddComponent<intro_script>();
        }
        else if (name == "win" || name == "lose")
        {
            add(name).AddComponent<end_script>();
        }
        else if (name == "level1")
        {
            // Places from the reset code in player_script.
            GameObject camera = add("camera");
            camera.AddComponent<camera_control>();
            GameObject player = add("player");
            player.AddComponent<CharacterController>();
            player_script script = player.AddComponent<player_script>();
            player.transform.position = new Vector3(-6.86f, -0.13f, -6.91f);
            player.transform.eulerAngles = new Vector3(0f, 90f, 0f);
            // The script's references are set before Start is sent, so Start can already use them.
            script.cam_angle = camera.transform;
            script.platform1 = add("platform1").transform;
            script.platform2 = add("platform2").transform;
            script.platform3 = add("platform3").transform;
            script.platform1.position = new Vector3(0f, -4.80f, 0f);
            script.platform2.position = new Vector3(0f, -2.87f, 0f);
            script.platform3.position = new Vector3(0f, 0.04f, 0f);
            GameObject enemy = add("enemy");
            enemy.AddComponent<Collider>();
            enemy.AddComponent<enemy_script>();
            enemy.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        }
        // Start is sent only after every object of the scene exists.
        send("Start");
    }

    static GameObject add(string name)
    {
        GameObject thing = new GameObject(name);
        objects.Add(thing);
        return thing;
    }

    static GameObject find(string name)
    {
        return objects.FirstOrDefault(thing => thing.name == name);
    }

    static void send(string message, object value = null)
    {
        // Walks a copy, so a handler that changes the list cannot break the loop.
        foreach (GameObject thing in objects.ToArray())
        {
            thing.SendMessage(message, value);
        }
    }

    // One frame in the engine's order: triggers, Update, then the stop or the scene swap.
    static bool frame(List<string[]> triggers, bool air)
    {
        // Only level1 has a player. The "air" word clears isGrounded for every frame of its line,
        // and a line without it sets the flag again.
        CharacterController body = find("player")?.GetComponent<CharacterController>();
        if (body != null)
        {
            body.isGrounded = !air;
        }
        foreach (string[] trigger in triggers)
        {
            string kind = trigger[0];
            // The other side of the trigger is a fresh object named after the second part. It is
            // not added to objects, so it gets no messages and find cannot see it.
            Collider other = new GameObject(trigger[1]).AddComponent<Collider>();
            // "enter" becomes OnTriggerEnter, "stay" OnTriggerStay and "exit" OnTriggerExit.
            send("OnTrigger" + char.ToUpper(kind[0]) + kind.Substring(1), other);
        }
        send("Update");
        // Quit is checked before the scene swap, so a frame that asks for both stops without
        // loading. The swap comes after every Update, so the whole old scene finishes the frame.
        if (Application.quit_asked)
        {
            return true;
        }
        if (SceneManager.scene_asked != null)
        {
            load(SceneManager.scene_asked);
        }
        return false;
    }

    static string show(Vector3 v)
    {
        return $"{v.x:F2},{v.y:F2},{v.z:F2}";
    }

    static void report()
    {
        string text = scene + " lives " + player_script.player_life;
        if (scene == "level1")
        {
            Transform player = find("player").transform;
            text += " player " + show(player.position) + $" yaw {player.eulerAngles.y:F2}"
                + $" camera {find("camera").transform.eulerAngles.y:F2} enemy " + show(find("enemy").transform.position)
                + $" platforms {find("platform1").transform.position.y:F2},{find("platform2").transform.position.y:F2},{find("platform3").transform.position.y:F2}";
        }
        Console.WriteLine(text);
        // Sent after the status line, so any label text comes right after it. In level1 the tests
        // read the lives label as the odd-numbered output lines.
        send("OnGUI");
    }
}
