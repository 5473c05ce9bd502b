using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the host in-process on a fresh profile file; output and sounds are captured, and a test
/// fails if any engine message threw.
/// </summary>
public abstract class HostTest : IDisposable
{
    readonly TextWriter stdout = Console.Out, stderr = Console.Error;
    readonly StringWriter output = new StringWriter();
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected HostTest()
    {
        Engine.Quit();
        Engine.errors.Clear();
        PlayerPrefs.FilePath = prefsFile;
        Console.SetOut(output);
        Console.SetError(output);
    }

    public void Dispose()
    {
        Engine.Quit();
        Console.SetOut(stdout);
        Console.SetError(stderr);
        Assert.Empty(Engine.errors);
    }

    /// <summary>Runs the commands and returns their replies with what was printed and logged meanwhile.</summary>
    protected string Run(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string command in commands)
            output.WriteLine(Program.Command(command));
        return output.ToString().Substring(start);
    }

    /// <summary>A second start skips the tutorial: the first start's tutorial is skipped here.</summary>
    protected void StartRound()
    {
        Program.Start(SceneNames.MAIN_MENU);
        Run("wait 1.2", "click Start", "wait 1", "click SkipTutorial", "wait 5");
    }

    protected static T Get<T>(string path) => Program.Find(path).GetComponent<T>();

    protected static string Text(string path) => Get<Text>(path).text;

    protected static T Object<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static bool IsFaceUp(Card c) => c.GetComponent<Image>().sprite == c.sprite;

    protected static IEnumerable<Card> Playable() => UnityEngine.Object.FindObjectsOfType<Card>().Where(c => IsFaceUp(c)
        && c.GetComponent<Image>().raycastTarget && c.transform.parent.GetComponent<DragAndDropCell>().cellType != DragAndDropCell.CellType.DropOnly);

    protected static Card Bottom(CardDropSlot slot) => slot.positions[0].GetComponentInChildren<Card>();

    /// <summary>A drag command onto the next free cell of a slot whose bottom card does or does not match.</summary>
    protected static string Drag(bool matching)
    {
        foreach (Card c in Playable())
        {
            foreach (CardDropSlot s in Object<GameController>().slots)
            {
                Card bottom = Bottom(s);
                if (bottom != null && (bottom.cardValue == c.cardValue) == matching && c.GetComponentInParent<CardDropSlot>() != s)
                    return "drag " + c.sprite.name + " " + s.name + "/Cell" + (s.occupiedCount + 1);
            }
        }
        return null;
    }

    /// <summary>Plays matching drags, drawing from the deck when there is none, until the condition holds.</summary>
    protected void PlayUntil(Func<bool> done, int steps = 300)
    {
        for (int i = 0; i < steps && !done(); i++)
            Run(Drag(true) ?? "click Deck", "wait 0.3");
    }
}
