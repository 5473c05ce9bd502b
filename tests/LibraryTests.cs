using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Obsolete;
using UnityEngine;
using Xunit;

public class LibraryTests : HostTest
{
    [Fact]
    public void ProfileIsSavedAndReadBackFromThePrefsFile()
    {
        UserProfile profile = new GameObject().AddComponent<UserProfile>();
        profile.loadProfile();
        Assert.Equal(new[] { 0 }, profile.CardUnlockIDs);
        Assert.Equal(new[] { 0 }, profile.BackgroundUnlockIDs);
        profile.coins = 3;
        profile.CardUnlockIDs.Add(2);
        profile.muteMusic(true);
        profile.SaveUserProfile();

        PlayerPrefs.FilePath = prefsFile;
        Assert.Equal(new[] { 0, 2 }, GLPlayerPrefs.GetIntArray(PlayerPrefKeys.Scope, PlayerPrefKeys.Deck_Ids));
        UserProfile again = new GameObject().AddComponent<UserProfile>();
        again.loadProfile();
        Assert.Equal(3, again.coins);
        Assert.True(again.isMusicMuted());
    }

    [Fact]
    public void TimerCountsWholeSecondsOnlyWhileRecording()
    {
        Timer timer = new GameObject().AddComponent<Timer>();
        Thread.Sleep(2300);
        Assert.Equal(2UL, timer.Seconds());
        Run("pause");
        Thread.Sleep(1200);
        Assert.Equal(2UL, timer.Seconds());
        Run("resume");
        Thread.Sleep(1100);
        Assert.Equal(3UL, timer.Seconds());
        timer.StopRecording();
        Run("pause", "resume");
        Thread.Sleep(1100);
        Assert.Equal(3UL, timer.Seconds());
    }

    [Fact]
    public void RoundGoesToTheNearestMultipleWithHalvesUp()
    {
        Assert.Equal(1200, 1234.Round(100));
        Assert.Equal(1300, 1250.Round(100));
    }

#pragma warning disable CS0618
    [Fact]
    public void ObsoleteBatchGeneratorAndSine()
    {
        BatchGenerator<int> batch = new BatchGenerator<int>(new[] { 1, 2 });
        batch.Add(3);
        batch.Remove(1);
        Assert.Equal(new[] { 2, 3 }, batch.Next());
        Assert.Equal(new object[] { 2, 3 }, ((IEnumerable<int>)((IGenerator)batch).Next()).Cast<object>());
        Assert.Equal(-1, Gamelogic.Extensions.Obsolete.GLMathf.Sine(-2.5f));
        Assert.Equal(0, Gamelogic.Extensions.Obsolete.GLMathf.Sine(0));
        Assert.Equal(1, Gamelogic.Extensions.Obsolete.GLMathf.Sine(7));
    }
}
