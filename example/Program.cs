// The host: builds the scene, activates it, then runs the player's commands from standard input.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// With the argument icons, builds the icon capture scene and runs Engine.Run(8); otherwise
    /// builds the game. Either way, one 1/60 s frame passes before any command is read, and
    /// PlayerPrefs.Save runs once, after standard input ends.
    /// </summary>
    public static void Main(string[] _args)
    {
        if (_args.Length > 0 && _args[0] == "icons")
        {
            Scene.BuildIcons().SetActive(true);
            Engine.Run(8);
        }
        else
            Scene.Build().root.SetActive(true);
        Engine.Frame(1 / 60f);

        string line;
        while ((line = Console.ReadLine()) != null)
            Command(line.Trim());
        PlayerPrefs.Save();
    }

    public static void Command(string _line)
    {
        // At most three words, and the third keeps the rest: "menu Shop Add coins" gives the label
        // "Add coins". Repeated spaces yield no empty words.
        string[] word = _line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // An empty line has no words and falls through to the usage text.
        switch (word.Length > 0 ? word[0] : "")
        {
            case "tap":
                Engine.Tap(new Vector2(Number(word[1]), Number(word[2])));
                Engine.Frame(1 / 60f);
                break;
            case "click":
                Button button = GameObject.Find(word[1])?.GetComponent<Button>();
                if (button == null || !Engine.Press(button))
                    Console.WriteLine("No active button " + word[1]);
                Engine.Frame(1 / 60f);
                break;
            case "wait":
                Engine.Run(Number(word[1]));
                break;
            case "show":
                Engine.Dump(Console.Out);
                break;
            case "menu":
                Menu(word[1], word[2]);
                Engine.Frame(1 / 60f);
                break;
            default:
                Console.WriteLine("Commands: tap X Y | click NAME | wait SECONDS | show | menu NAME LABEL");
                break;
        }
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same under any system locale.
    /// </summary>
    static float Number(string _word) => float.Parse(_word, CultureInfo.InvariantCulture);

    /// <summary>Runs a [ContextMenu] item of an object, as the editor does.</summary>
    static void Menu(string _name, string _label)
    {
        // A missing object yields no behaviours, so only the message prints. The first public
        // method whose ContextMenu label matches exactly is invoked with no arguments.
        foreach (MonoBehaviour behaviour in GameObject.Find(_name)?.GetComponents<MonoBehaviour>() ?? new MonoBehaviour[0])
            foreach (MethodInfo method in behaviour.GetType().GetMethods())
                if (method.GetCustomAttribute<ContextMenu>()?.menuItem == _label)
                {
                    method.Invoke(behaviour, null);
                    return;
                }
        Console.WriteLine("No menu item " + _label + " on " + _name);
    }
}
