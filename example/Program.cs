/*
 * Runs the game as a text loop. Main registers the scenes, queues MainMenu and runs one frame to
 * build it. It then reads one command per input line until input ends or a script requests quit.
 * Run checks each command against its argument pattern and feeds input or contacts into Engine.
 * Run returns null on success, so Main prints the line from Status, or returns a message that Main
 * prints instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the game's scripts: loads the scenes, takes typed input and contacts, and
/// prints the screen as one status line after each command.
/// </summary>
public static class Program
{
    /// <summary>
    /// These are the axis names the axis command accepts. Two contain a space, which is why Run
    /// joins all arguments but the last into the name.
    /// </summary>
    private static readonly string[] axes = { "Horizontal", "Vertical", "Mouse X", "Mouse Y" };
    private static readonly string[] flags = { "playerEnter", "playerExit", "standUp", "crouch" };

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
        Console.WriteLine(Status());
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
            {
                // Run gives null when the command went through, so the status line is printed;
                // otherwise its message replaces it.
                Console.WriteLine(Run(words[0], words[1..]) ?? Status());
            }
        }
        if (Engine.QuitRequested)
        {
            Console.WriteLine("The game has quit.");
        }
    }

    /// <summary>
    /// Runs one command, or says what is wrong with it and changes nothing.
    /// </summary>
    private static string Run(string command, string[] args)
    {
        // For "axis Mouse X 0.5", axis is "Mouse X" and args[^1] is "0.5". With no arguments, axis
        // is empty and fails the axes check, so args[^1] is never read.
        string axis = string.Join(" ", args.SkipLast(1));
        GameObject target = args.Length > 0 ? Find(args[0]) : null;
        string otherName = args.Length > 1 ? args[1] : "Player";
        GameObject other = Find(otherName);
        switch (command)
        {
            case "wait" when args.Length == 1 && float.TryParse(args[0], out float seconds) && seconds >= 0:
                // The number of frames run is seconds / FrameTime, rounded: "wait 1" runs 50
                // frames and "wait 0" runs none. The loop also stops once a script requests quit.
                for (int i = 0; i < Math.Round(seconds / Engine.FrameTime) && !Engine.QuitRequested; i++)
                {
                    Engine.Frame();
                }
                return null;
            case "key" when args.Length == 1 && Enum.TryParse(args[0], out KeyCode key):
                Engine.Press(key);
                break;
            case "axis" when axes.Contains(axis) && float.TryParse(args[^1], out float value):
                Engine.SetAxis(axis, value);
                return null;
            case "click" when args.Length == 1 && args[0].EndsWith("_button"):
                MethodInfo button = null;
                // Scans the MonoBehaviours of active objects, in scene order, for a public
                // parameterless method with the button's name. The lambda stores each lookup in
                // button as a side effect, and FirstOrDefault stops at the first script that has
                // the method, so button belongs to script.
                MonoBehaviour script = Engine.Objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>())
                    .FirstOrDefault(s => (button = s.GetType().GetMethod(args[0], Type.EmptyTypes)) != null);
                if (script == null)
                {
                    return "No button " + args[0] + " here.";
                }
                button.Invoke(script, null);
                break;
            // && binds tighter than ||, so show takes exactly one name while touch and leave take
            // one or two; any other count falls to the default message.
            case "touch" or "leave" or "show" when args.Length == 1 || args.Length == 2 && command != "show":
                // other is checked only for touch and leave, and the message names the target
                // first if both lookups failed.
                if (target == null || other == null && command != "show")
                {
                    return "No object named " + (target == null ? args[0] : otherName) + ".";
                }
                if (command == "show")
                {
                    return Show(target) + Environment.NewLine + Status();
                }
                (command == "touch" ? (Action<GameObject, GameObject>)Engine.Touch : Engine.Leave)(target, other);
                break;
            default:
                return "Not understood: " + string.Join(" ", args.Prepend(command))
                    + " (commands: wait SECONDS, key KEY, axis NAME VALUE, click BUTTON, touch NAME [OTHER], leave NAME [OTHER], show NAME)";
        }
        // key, click, touch and leave each run one frame, so their effect appears in the status
        // line.
        Engine.Frame();
        return null;
    }

    private static GameObject Find(string name)
    {
        // OrderBy is stable and false sorts before true, so an active object wins over an inactive
        // one of the same name, such as the active Scrap over the hidden Scrap prefab.
        return Engine.Objects.OrderBy(o => !o.activeSelf).FirstOrDefault(o => o.name == name);
    }

    private static string Facing(Transform transform)
    {
        Vector3 angles = transform.rotation.eulerAngles;
        return $"facing {angles.y:0} pitch {(angles.x > 180 ? angles.x - 360 : angles.x):0}";
    }

    private static string Show(GameObject target)
    {
        Animator animator = target.GetComponent<Animator>();
        ParticleSystem particles = target.GetComponent<ParticleSystem>();
        return $"{target.name}: {(target.activeSelf ? "active" : "inactive")}, at {target.transform.position}, {Facing(target.transform)}"
            + string.Concat(flags.Where(flag => animator != null && animator.GetBool(flag)).Select(flag => ", " + flag))
            + (particles == null ? "" : particles.isPlaying ? ", bubbles" : ", no bubbles");
    }

    /// <summary>
    /// The screen: scene, time, cursor, timeScale, the player, the shown bars and texts, the canvases
    /// and the sounds heard.
    /// </summary>
    private static string Status()
    {
        List<string> parts = new List<string>
        {
            $"[{Engine.SceneName} {Engine.Now:0.00}s] cursor {Cursor.lockState} {(Cursor.visible ? "visible" : "hidden")}, timeScale {Time.timeScale}"
        };
        GameObject player = Find("Player");
        if (player != null)
        {
            parts.Add($"Player at {player.transform.position} {Facing(player.transform)}");
        }
        foreach (GameObject shown in Engine.Objects.Where(o => o.activeSelf))
        {
            Slider slider = shown.GetComponent<Slider>();
            TextMeshProUGUI text = shown.GetComponent<TextMeshProUGUI>();
            if (slider != null || text != null)
            {
                parts.Add(shown.name + " " + (slider != null ? slider.value.ToString("0.##") : text.text));
            }
        }
        parts.AddRange(new[] { "HUD", "PauseCanvas" }.Select(Find).Where(o => o != null).Select(o => o.name + (o.activeSelf ? " shown" : " hidden")));
        // Empty slots and muted sources are left out, so a muted source that is playing is not
        // listed as heard.
        IEnumerable<AudioSource> heard = AudioManager.inst.AudioList.Where(s => s != null && s.isPlaying && !s.mute);
        parts.Add("hearing: " + string.Join(", ", heard.Select(s => s.gameObject.name)));
        return string.Join(" | ", parts);
    }
}
