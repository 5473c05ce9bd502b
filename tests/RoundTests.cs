using System.IO;
using System.Linq;
using Trollpants.CloudOnce;
using UnityEngine;
using Xunit;

public class RoundTests : HostTest
{
    /// <summary>Slots: the four aces, 2 of clubs, 3 of diamonds; beehive topped by the king of spades; working cards 6, 6, 7 of clubs on top.</summary>
    static readonly int[] layout = { 0, 13, 26, 39, 1, 41, 2, 15, 28, 14, 3, 16, 29, 42, 4, 25, 5, 18, 6 };

    static CardDropSlot Slot(int n) => Object<GameController>().slots[n - 1];

    [Fact]
    public void DealDrawPlaceAndRefuse()
    {
        StartRound(layout);
        Assert.All(Object<GameController>().slots, s => Assert.True(s.occupiedCount == 1 && IsFaceUp(Bottom(s))));
        Assert.Equal(Enumerable.Repeat(false, 9).Append(true), Object<Beehive>().beehiveDeck.Select(IsFaceUp));
        WorkingCards working = Object<WorkingCards>();
        Assert.Equal(new[] { false, false, true }, working.workingDeck.Select(IsFaceUp));
        Assert.All(new[] { "Deck1", "Deck2", "Deck3" }, d => Assert.False(IsFaceUp(Get<Card>("DeckHolder/" + d + "/Card(Clone)"))));
        Assert.Equal(new[] { true, true, true, true, false, false }, Object<GameController>().slots.Select(s => s.hasDupe));

        Assert.Contains("sound: pull3", Run("click Deck"));
        Assert.Equal(6, working.workingDeck.Count);
        Assert.Equal("red_club_10", working.workingDeck.Last().GetComponent<UnityEngine.UI.Image>().sprite.name);

        string placed = Run("drag red_spade_A Slot1/Cell2");
        Assert.Contains("placed", placed);
        Assert.Contains("sound: snapIntoPlace", placed);
        Assert.Equal(5, Object<GamePointController>().currentGamePoints.itemsPlacedPoints);
        string refused = Run("drag red_heart_A Slot5/Cell2");
        Assert.Contains("refused", refused);
        Assert.Contains("sound: notValid", refused);
        Assert.Equal(Slot(3), Get<Card>("Slot3/Cell1/Card(Clone)").GetComponentInParent<CardDropSlot>());
    }

    [Fact]
    public void EmptiedSlotRefillsFromTheBeehiveThenTheWorkingCards()
    {
        StartRound(layout);
        Beehive beehive = Object<Beehive>();
        Run("drag red_spade_A Slot1/Cell2");
        Assert.Equal("red_spade_K", Bottom(Slot(2)).sprite.name);
        Assert.Equal(9, beehive.beehiveDeck.Count);

        while (beehive.getTopCard() is Card c)
            UnityEngine.Object.DestroyImmediate(c.gameObject);
        Run("drag red_heart_A Slot1/Cell3");
        Assert.Equal("red_club_6", Bottom(Slot(3)).sprite.name);
    }

    [Fact]
    public void FourthCardCompletesTheSet()
    {
        StartRound(layout);
        Run("drag red_spade_A Slot1/Cell2", "drag red_heart_A Slot1/Cell3", "drag red_diamond_A Slot1/Cell4", "wait 1");
        CompletedItem aces = Get<CompletedItem>("DoneA");
        Assert.True(aces.completed);
        Assert.Equal(aces.completedColor.ToString(), aces.image.color.ToString());
        Assert.Equal(4, aces.transform.childCount);
        Assert.Equal(1, Slot(1).occupiedCount);
        Assert.Equal("red_heart_4", Bottom(Slot(1)).sprite.name);
        GamePoints points = Object<GamePointController>().currentGamePoints;
        Assert.Equal(new[] { 15, 20 }, new[] { points.itemsPlacedPoints, points.clearedSlotsPoints });
    }

    [Fact]
    public void ThirteenSetsWinSaveAndTallyTheRound()
    {
        Leaderboards.HighGame.best = Leaderboards.OverallPoints.best = 0;
        Program.Start(SceneNames.MAIN_MENU);
        UserProfile.Instance.SaveUserGameData(0, 600);
        Engine.Quit();
        PlayerPrefs.FilePath = prefsFile;
        StartRound(Enumerable.Range(0, 52).Select(i => i % 4 * 13 + i / 4).ToArray());
        PlayUntil(() => Program.Find("WinPanel") != null);

        Assert.True(Object<CompletedController>().completedItem.All(c => c.completed));
        GamePoints round = Object<GamePointController>().currentGamePoints;
        Assert.Equal(100, round.winBonus);
        Assert.InRange(round.speedBonus, 300, 400);
        UserProfile profile = UserProfile.Instance;
        Assert.Equal(new[] { 1, 1 }, new[] { profile.wins, profile.coins });
        Assert.InRange(profile.points - 600, round.getOverallPoints() - 20, round.getOverallPoints());
        Assert.True(Achievements.win_1.IsUnlocked);
        Assert.Equal(profile.points - 600, Leaderboards.HighGame.best);
        Assert.Equal(profile.points, Leaderboards.OverallPoints.best);

        Run("wait 4.6");
        Assert.Null(Program.Find("Breakdown"));
        Assert.NotNull(Program.Find("CoinPanel"));
        Run("wait 20");
        Assert.Equal(profile.points.ToString(), Text("TotalPoints"));
        Run("click Menu", "wait 1.2");
        Assert.Equal("1 coin", Text("CoinCount"));
    }

    [Fact]
    public void DebugKeysAndButtons()
    {
        StartRound();
        UserProfile profile = UserProfile.Instance;
        Run("click TempSave");
        Assert.Equal(new[] { 1, 1000, 1 }, new[] { profile.wins, profile.points, profile.coins });

        Application.dataPath = Path.GetTempPath();
        File.Delete(Path.Combine(Path.GetTempPath(), "Screenshot.png"));
        Run("key Q");
        Assert.Contains("GameController", File.ReadAllText(Path.Combine(Path.GetTempPath(), "Screenshot.png")));

        Run("key L");
        Assert.NotNull(Program.Find("LosePanel"));
        Assert.Equal(Program.Find("WatchAd"), GameObject.FindWithTag("WatchAd"));
        Run("click No");
        Assert.NotNull(Program.Find("ScoreTally"));
        Run("wait 5", "click PlayAgain", "wait 5");
        Assert.Null(Program.Find("GameOver"));
        Run("key W");
        Assert.NotNull(Program.Find("WinPanel"));
        Assert.Equal(2, profile.wins);

        Run("click DeleteProfile");
        Assert.Equal(new[] { 0, 0, 0 }, new[] { profile.wins, profile.points, profile.coins });
        Assert.True(profile.firstGame);
    }
}
