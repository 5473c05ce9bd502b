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

    /// <summary>
    /// Starts a round from the menu, skipping the first start's tutorial. Cards given by index
    /// (clubs, spades, hearts, diamonds of 13) are stacked first, the rest follow by index; the deal
    /// puts deck[0..5] in the slots, deck[6..15] in the beehive (top last) and deck[16..18] in the
    /// working cards (the last face up).
    /// </summary>
    protected void StartRound(params int[] stacked)
    {
        Program.Start(SceneNames.MAIN_MENU);
        Run("wait 1.2", "click Start", "wait 1", "click SkipTutorial", "wait 1");
        Object<DeckHolder>().deck.Sort((a, b) => Order(a, stacked).CompareTo(Order(b, stacked)));
        Run("wait 4");
    }

    static int Order(Card c, int[] stacked)
    {
        int index = (int)c.suit * 13 + c.cardValue;
        int at = System.Array.IndexOf(stacked, index);
        return at < 0 ? 52 + index : at;
    }

    protected static T Get<T>(string path) => Program.Find(path).GetComponent<T>();

    protected static string Text(string path) => Get<Text>(path).text;

    protected static T Object<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static bool IsFaceUp(Card c) => c.GetComponent<Image>().sprite == c.sprite;

    protected static IEnumerable<Card> Playable() => UnityEngine.Object.FindObjectsOfType<Card>().Where(c => IsFaceUp(c)
        && c.GetComponent<Image>().raycastTarget && c.transform.parent.GetComponent<DragAndDropCell>() is DragAndDropCell cell && cell.cellType != DragAndDropCell.CellType.DropOnly);

    protected static Card Bottom(CardDropSlot slot) => slot.positions[0].GetComponentInChildren<Card>();

    /// <summary>A drag command onto the next free cell of a slot whose bottom card does or does not match.</summary>
    protected static string Drag(bool matching)
    {
        foreach (Card c in Playable())
        {
            CardDropSlot from = c.GetComponentInParent<CardDropSlot>();
            foreach (CardDropSlot s in Object<GameController>().slots)
            {
                Card bottom = Bottom(s);
                if (bottom != null && (bottom.cardValue == c.cardValue) == matching && from != s && (from == null || from.occupiedCount <= s.occupiedCount))
                    return "drag " + c.sprite.name + " " + s.name + "/Cell" + (s.occupiedCount + 1);
            }
        }
        return null;
    }

    /// <summary>A drag of the working cards' or beehive's top card into an empty slot, which takes any card.</summary>
    protected static string Fill()
    {
        Card c = Playable().FirstOrDefault(p => p.GetComponentInParent<CardDropSlot>() == null);
        CardDropSlot empty = Object<GameController>().slots.FirstOrDefault(s => Bottom(s) == null);
        return c == null || empty == null ? null : "drag " + c.sprite.name + " " + empty.name + "/Cell1";
    }

    /// <summary>Plays matching drags, then fills empty slots, drawing from the deck when there is neither, until the condition holds.</summary>
    protected void PlayUntil(Func<bool> done, int steps = 300)
    {
        for (int i = 0; i < steps && !done(); i++)
            Run(Drag(true) ?? Fill() ?? "click Deck", "wait 0.3");
    }
}
