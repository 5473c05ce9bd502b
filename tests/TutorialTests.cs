using Xunit;

public class TutorialTests : HostTest
{
    static void Shows(string step) => Assert.NotNull(Program.Find(step + "/Panel"));

    [Fact]
    public void TutorialWalksFromItsFirstStepToAGame()
    {
        Program.Start(SceneNames.MAIN_MENU);
        Run("wait 1.2", "click Start", "wait 5");
        Shows("FirstDragStep");
        Run("drag red_spade_A Slot1/Cell2", "wait 1");
        Shows("BeehiveReplaceStep");
        CardDropSlot slot2 = Object<GameController>().slots[1];
        // The second slot stays empty until the beehive area is clicked.
        Assert.Null(Bottom(slot2));
        Run("click BeehiveClickArea");
        Assert.Equal("red_heart_A", Bottom(slot2).sprite.name);
        // Each step advances only after its action, so this order must hold.
        Run("drag red_heart_A Slot1/Cell3", "wait 1.5");
        Shows("WorkingDeckStep");
        Run("click WorkingClickArea", "click Deck", "wait 1");
        Shows("ClearSlotStep");
        Run("drag red_diamond_A Slot1/Cell4", "wait 1");
        Shows("GenericStep");
        Run("wait 4");
        Shows("FinalStep");
        GameController tutorialGame = Object<GameController>();
        // Finishing the tutorial replaces its game with a new one.
        Run("click Finish", "wait 1");
        Assert.NotSame(tutorialGame, Object<GameController>());
        Assert.Null(Program.Find("Tutorial"));
    }
}
