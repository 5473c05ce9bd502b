using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// The host: does the engine's part. It loads a scene, runs frames and passes on the player's
/// typed commands, one a line, until quit or the end of input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : SceneNames.MAIN_MENU);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string reply = Command(line);
            if (reply.Length > 0)
                Console.WriteLine(reply);
        }
        Engine.Quit();
    }

    public static void Start(string scene)
    {
        Scenes.Register();
        // The service holds every achievement and leaderboard the game declares from the start.
        RuntimeHelpers.RunClassConstructor(typeof(Trollpants.CloudOnce.Achievements).TypeHandle);
        RuntimeHelpers.RunClassConstructor(typeof(Trollpants.CloudOnce.Leaderboards).TypeHandle);
        Engine.Load(scene);
        Engine.Frame();
    }

    /// <summary>Runs one command and returns what it shows.</summary>
    public static string Command(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return "";
        try
        {
            switch (words[0])
            {
                case "show":
                    return Engine.Screen().TrimEnd();
                case "click":
                    GameObject target = Find(words[1]);
                    if (target == null)
                        return "no " + words[1];
                    if (target.GetComponent<Toggle>() is Toggle toggle)
                        toggle.isOn = !toggle.isOn;
                    else
                        target.GetComponent<Button>().onClick.Invoke();
                    Engine.Frame();
                    return "clicked " + target.name;
                case "drag":
                    GameObject card = Engine.Active().FirstOrDefault(g => g.GetComponent<Card>() != null && g.GetComponent<Image>().sprite?.name == words[1]);
                    GameObject cell = Find(words[2]);
                    if (card == null || cell == null)
                        return "no " + (card == null ? words[1] : words[2]);
                    bool landed = card.GetComponent<DragAndDropItem>().DragTo(cell.GetComponent<DragAndDropCell>());
                    Engine.Frame();
                    return landed ? "placed " + words[1] : "refused " + words[1];
                case "key":
                    Engine.PressKey(Enum.Parse<KeyCode>(words[1], true));
                    Engine.Frame();
                    return "";
                case "wait":
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return "";
                case "ad":
                    Advertisement.nextResult = Enum.Parse<ShowResult>(words[1], true);
                    return "";
                case "pause":
                case "resume":
                    Engine.Pause(words[0] == "pause");
                    return "";
                default:
                    return "commands: show, click NAME, drag CARD CELL, key KEY, wait SECONDS, ad finished|skipped|failed, pause, resume, quit";
            }
        }
        catch (Exception e)
        {
            Engine.Fail(e);
            return "error: " + e.Message;
        }
    }

    /// <summary>
    /// An active object by name, or by a path of names from an object down through its children
    /// (Slot3/Cell2); NAME:N takes the Nth of several with that name.
    /// </summary>
    public static GameObject Find(string path)
    {
        IEnumerable<GameObject> found = Engine.Active();
        GameObject match = null;
        foreach (string part in path.Split('/'))
        {
            string[] name = part.Split(':');
            match = found.Where(g => g.name == name[0]).Skip(name.Length > 1 ? int.Parse(name[1]) - 1 : 0).FirstOrDefault();
            if (match == null)
                return null;
            found = match.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf);
        }
        return match;
    }
}
