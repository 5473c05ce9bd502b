using System;
using System.Linq;
using System.Reflection;
using Trollpants.CloudOnce;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : HostTest
{
    /// <summary>Opens the menu with coins earned in a game, as a player earns them.</summary>
    void MenuWithCoins(int coins)
    {
        Program.Start(SceneNames.MAIN_MENU);
        Run("wait 1.2", "click Start", "wait 1");
        for (int i = 0; i < coins; i++)
            Run("click TempSave");
        Run("click SettingsButton", "wait 0.5", "click MainMenuButton", "wait 1.2", "click RewardsButton", "wait 1");
    }

    [Fact]
    public void SettingsOpenOnceSaveTheSwitchesAndLeadOn()
    {
        Program.Start(SceneNames.MAIN_MENU);
        // The second click must not open a second settings screen.
        Run("wait 1.2", "click SettingsButton", "click SettingsButton", "wait 0.5");
        Assert.Single(UnityEngine.Object.FindObjectsOfType<SettingsScreen>());
        // Restart and main-menu buttons appear only in the in-game settings.
        Assert.Null(Program.Find("Restart"));
        Assert.Null(Program.Find("MainMenuButton"));
        // Muting sound drives SFXVolume to -100, and the mute is saved once the screen closes.
        Assert.Contains("mixer SFXMixer: SFXVolume -100", Run("click Sound", "click Music", "click CloseSettings", "wait 1"));
        Assert.Null(Program.Find("Settings(Clone)"));
        Assert.True(UserProfile.Instance.isSFXMuted());
        Assert.True(UserProfile.Instance.isMusicMuted());

        Run("click SettingsButton", "wait 0.5");
        // The reopened screen reflects the saved mute, and unmuting restores 0.
        Assert.False(Get<Toggle>("Sound").isOn);
        Assert.Contains("mixer SFXMixer: SFXVolume 0", Run("click Sound"));
        Run("click Tutorial", "wait 1");
        Assert.NotNull(Program.Find("FirstDragStep"));
    }

    /// <summary>A static event's handlers; none may belong to an object of a scene that was left.</summary>
    static Delegate Handlers(Type type, string name) => (Delegate)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

    [Fact]
    public void InGameSettingsAndRestart()
    {
        StartRound();
        GameController game = Object<GameController>();
        Run("click SettingsButton", "wait 0.5");
        Assert.NotNull(Program.Find("Restart"));
        Assert.NotNull(Program.Find("MainMenuButton"));
        Run("click CloseSettings", "wait 1", "click RestartButton", "wait 1");
        Assert.NotSame(game, Object<GameController>());
        // After a restart, every handler on these static events must still be a live Unity object;
        // a destroyed one compares equal to null.
        foreach (Delegate handlers in new Delegate[] { Handlers(typeof(CardDropSlot), "OnCardPlaced"), Handlers(typeof(DragAndDropItem), "OnItemDragEndEvent") })
            Assert.All(handlers.GetInvocationList(), h => Assert.True((UnityEngine.Object)h.Target != null));
        Run("click SettingsButton", "wait 0.5", "click MainMenuButton", "wait 1.2");
        Assert.NotNull(Program.Find("CoinCount"));
    }

    [Fact]
    public void RewardsScreenShowsStatsAndAchievements()
    {
        MenuWithCoins(2);
        Assert.Equal(new[] { "2000", "2", "2" }, new[] { Text("StatPoints"), Text("StatWins"), Text("StatCoins") });
        Assert.Matches("achievements: win_1 .*, unlock_5_backgrounds \\d", Run("click Achievements"));
        // The open screen picks up new scores: 2000 + 500 = 2500.
        UserProfile.Instance.SaveUserGameData(1, 500);
        Assert.Equal("2500", Text("StatPoints"));
        Run("click CloseRewards", "wait 1");
        Assert.Null(Program.Find("RewardsPanel"));
    }

    [Fact]
    public void DeckShopBuysAndActivatesDecks()
    {
        MenuWithCoins(1);
        Assert.Equal("blue_back", Get<Image>("DeckItem(Clone):2/Face").sprite.name);
        Assert.NotNull(Program.Find("DeckItem(Clone):1/Active"));
        // With 1 coin the second deck is affordable, so its price uses the purchasable color.
        Assert.Equal(Get<CardUnlockItem>("DeckItem(Clone):2").purchaseableColor.ToString(), Get<Text>("DeckItem(Clone):2/Locked/Price").color.ToString());
        // After about three seconds the preview turns from the card back to a face card.
        Run("wait 3.1");
        Assert.Equal("blue_club_A", Get<Image>("DeckItem(Clone):2/Face").sprite.name);

        // Declining closes the dialog without buying.
        Run("click DeckItem(Clone):2", "click No");
        Assert.Null(Program.Find("Confirm"));
        Run("click DeckItem(Clone):2", "click Yes", "wait 0.5");
        UserProfile profile = UserProfile.Instance;
        // Item 2 maps to ID 1 and costs the only coin.
        Assert.Equal(new[] { 0, 1 }, new[] { profile.coins, profile.activeCardID });
        Assert.Equal(new[] { 0, 1 }, profile.CardUnlockIDs);
        Assert.True(Achievements.unlock_1_deck.IsUnlocked);
        Assert.Equal("0 coins", Text("CoinCount"));
        Assert.NotNull(Program.Find("DeckItem(Clone):2/Active"));

        Run("click DeckItem(Clone):1");
        Assert.Equal(0, profile.activeCardID);
        Assert.NotNull(Program.Find("DeckItem(Clone):1/Active"));
        // Item 2 is made active again so the game deals blue cards.
        Run("click DeckItem(Clone):2", "click CloseRewards", "wait 1", "click Start", "wait 6");
        Assert.StartsWith("blue_", Bottom(Object<GameController>().slots[0]).sprite.name);
    }

    [Fact]
    public void TooFewCoinsBuyNothing()
    {
        MenuWithCoins(1);
        Run("click DeckItem(Clone):3");
        Assert.Null(Program.Find("Confirm"));
        // One coin is too few for the third deck, so no dialog opens and nothing is spent.
        Assert.Equal(Get<CardUnlockItem>("DeckItem(Clone):3").lockedColor.ToString(), Get<Text>("DeckItem(Clone):3/Locked/Price").color.ToString());
        Assert.Equal(new[] { 0 }, UserProfile.Instance.CardUnlockIDs);
        Assert.Equal(1, UserProfile.Instance.coins);
    }

    [Fact]
    public void BackgroundShopBuysTheBackgroundTheGameShows()
    {
        MenuWithCoins(1);
        Run("click BackgroundItem(Clone):2", "click Yes", "wait 0.5");
        UserProfile profile = UserProfile.Instance;
        // Background item 2 maps to ID 1 and costs the only coin.
        Assert.Equal(new[] { 0, 1 }, new[] { profile.coins, profile.activeBackgroundID });
        Assert.Equal(new[] { 0, 1 }, profile.BackgroundUnlockIDs);
        Assert.NotNull(Program.Find("BackgroundItem(Clone):2/Active"));
        Run("click BackgroundItem(Clone):1");
        Assert.NotNull(Program.Find("BackgroundItem(Clone):1/Active"));
        Run("click BackgroundItem(Clone):2", "click CloseRewards", "wait 1", "click Start", "wait 1");
        Assert.Equal("background_wood", Get<Image>("Background").sprite.name);
    }
}
