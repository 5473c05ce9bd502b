using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : HostTest
{
    [Fact]
    public void MenuOpensWithItsButtonsCoinCountAndBackground()
    {
        Program.Start(SceneNames.MAIN_MENU);
        Assert.Null(Program.Find("Start"));
        Run("wait 1.2");
        foreach (string button in new[] { "Start", "SettingsButton", "RewardsButton", "LeaderboardsButton" })
            Assert.NotNull(Program.Find(button));
        Assert.Equal("0 coins", Text("CoinCount"));
        Assert.Equal("background_green", Get<Image>("Background").sprite.name);

        string[] earnACoin = { "click Start", "wait 1", "click TempSave", "click SettingsButton", "wait 0.5", "click MainMenuButton", "wait 1.2" };
        Run(earnACoin);
        Assert.Equal("1 coin", Text("CoinCount"));
        Run(earnACoin);
        Assert.Equal("2 coins", Text("CoinCount"));
    }

    [Fact]
    public void FirstStartPlaysTheTutorialAndLaterStartsDoNot()
    {
        Program.Start(SceneNames.MAIN_MENU);
        Run("wait 1.2", "click Start", "wait 1");
        Assert.NotNull(Program.Find("Tutorial"));
        Assert.NotNull(Object<GameController>());

        Run("click SkipTutorial", "wait 1");
        Assert.Null(Program.Find("Tutorial"));
        Assert.False(Object<GameController>().doTutorial);
    }

    [Fact]
    public void LeaderboardOverlayPrintsTheBestScores()
    {
        Program.Start(SceneNames.MAIN_MENU);
        Assert.Matches("leaderboards: OverallPoints best \\d+, HighGame best \\d+", Run("wait 1.2", "click LeaderboardsButton"));
        UserProfile.Instance.SaveUserGameData(1, 99999);
        Assert.Contains("OverallPoints best 99999, HighGame best 99999", Run("click LeaderboardsButton"));
    }

    [Fact]
    public void ProfilePersistsBetweenRuns()
    {
        Program.Start(SceneNames.MAIN_MENU);
        Run("wait 1.2", "click Start", "wait 1", "click TempSave", "click TempSave", "click SettingsButton", "wait 1",
            "click Sound", "click Music", "click MainMenuButton", "wait 1.2", "click RewardsButton", "wait 1",
            "click DeckItem(Clone):2", "click Yes", "click BackgroundItem(Clone):2", "click Yes");
        Engine.Quit();

        PlayerPrefs.FilePath = prefsFile;
        Program.Start(SceneNames.MAIN_MENU);
        Run("wait 1.2");
        UserProfile profile = UserProfile.Instance;
        Assert.Equal(new[] { 2, 2000, 0 }, new[] { profile.wins, profile.points, profile.coins });
        Assert.Equal(new[] { 0, 1 }, profile.CardUnlockIDs);
        Assert.Equal(new[] { 0, 1 }, profile.BackgroundUnlockIDs);
        Assert.True(profile.isSFXMuted());
        Assert.True(profile.isMusicMuted());
        Assert.False(profile.firstGame);
    }

    [Fact]
    public void CardCreatorLabelsFiftyTwoFacesAndSavesAScreenshot()
    {
        Application.dataPath = Path.GetTempPath();
        Program.Start("CardCreator");
        Run("wait 0.1");
        Assert.Equal("A", Text("Face1/TopNumber"));
        Assert.Equal("10", Text("Face10/BottomNumber"));
        Assert.Equal("K", Text("Face52/TopNumber"));
        Assert.Equal("Q", Text("Face25/TopNumber"));
        Assert.Equal("heart", Get<Image>("Face1/Suit").sprite.name);
        Assert.Equal("spade", Get<Image>("Face14/Suit").sprite.name);
        Assert.Equal("club", Get<Image>("Face27/Suit").sprite.name);
        Assert.Equal("diamond", Get<Image>("Face40/Suit").sprite.name);
        Assert.Equal(Get<Text>("Face40/TopNumber").color.ToString(), Get<Text>("Face1/TopNumber").color.ToString());
        Assert.NotEqual(Get<Text>("Face14/TopNumber").color.ToString(), Get<Text>("Face1/TopNumber").color.ToString());

        string path = Path.Combine(Path.GetTempPath(), "Screenshot.png");
        File.Delete(path);
        Run("key Q");
        Assert.Contains("Face52", File.ReadAllText(path));
    }
}
