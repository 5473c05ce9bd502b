/*
 * Builds the game's three scenes in code: Register hands a builder method for each scene name to
 * Engine, and Program.Start calls it before Engine.Load. Each builder creates GameObjects through
 * the small helpers Go, Add, Label, Button, Tween and Cell, fills the components' public fields,
 * and wires buttons and tween end events to methods on those same components. Objects that are
 * copied at run time (settings screen, shop items, the card) are turned into prefabs with
 * Engine.MakePrefab. The static name arrays are shared: Decks and Backgrounds feed the unlock
 * lists, and suits and ranks fix the order of both the card faces and the completed-rank row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProgressBar;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Builds in code what the engine's scene files held: the objects, the fields set in the
/// inspector, the buttons' targets, tags and blank placeholder art.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// An entry's index becomes both its unlock ID and its price in MainMenu, so red and green cost
    /// 0, blue and wood 1, gold and night 2.
    /// </summary>
    public static readonly string[] Decks = { "red", "blue", "gold" };
    public static readonly string[] Backgrounds = { "green", "wood", "night" };
    /// <summary>
    /// This order matches Card.SUITS (club, spade, heart, diamond); Faces depends on it when it
    /// lays out the 52 sprites.
    /// </summary>
    static readonly string[] suits = { "club", "spade", "heart", "diamond" };
    /// <summary>
    /// With ranks ordered A to K inside each suit, a face index is suit × 13 + rank. For example,
    /// 13 is the ace of spades, 26 the ace of hearts and 39 the ace of diamonds, which are the
    /// indices TutorialOrder uses.
    /// </summary>
    static readonly string[] ranks = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };
    /// <summary>
    /// Red and black colour the CardCreator faces, gold and grey mark completed and incomplete
    /// ranks, and grey also marks locked shop items.
    /// </summary>
    static readonly Color red = new Color(0.8f, 0, 0), black = new Color(0, 0, 0), gold = new Color(1, 0.8f, 0), grey = new Color(0.5f, 0.5f, 0.5f);

    /// <summary>
    /// Where the tutorial's deal puts each card (indices into clubs, spades, hearts, diamonds of
    /// 13): an ace in each of the first two slots, the ace of hearts on top of the beehive and the
    /// ace of diamonds showing after the first draw.
    /// </summary>
    public static readonly List<int> TutorialOrder = new List<int> { 0, 13, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 14, 26, 15, 16, 17, 18, 19, 39 };

    /// <summary>
    /// Only the builders are stored here; none runs until Engine loads its scene, so this must be
    /// called before the first Engine.Load.
    /// </summary>
    public static void Register()
    {
        Engine.Register(SceneNames.MAIN_MENU, MainMenu);
        Engine.Register(SceneNames.MAIN_GAME, MainGame);
        Engine.Register("CardCreator", CardCreator);
    }

    /// <summary>
    /// The parent is set before SetActive, so an object passed active false stays inactive under
    /// any parent. A null parent leaves the object at the root.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Every component gets a fresh object of its own, named after the given name, which is the
    /// name that Program.Find matches.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component =>
        Go(name, parent, active).AddComponent<T>();

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>
    /// Every button also gets an Image. With a null onClick no listener is added and the button
    /// does nothing when clicked.
    /// </summary>
    static Button Button(string name, GameObject parent, Action onClick, bool active = true)
    {
        Button b = Add<Button>(name, parent, active);
        b.gameObject.AddComponent<Image>();
        if (onClick != null)
            b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>
    /// The open flag only sets whether the object starts active. EasyTween treats an active object
    /// as open, so its first OpenCloseObjectAnimation closes a tween built open and opens one built
    /// closed.
    /// </summary>
    static EasyTween Tween(string name, GameObject parent, bool open, Action onOpened = null, Action onClosed = null)
    {
        EasyTween tween = Add<EasyTween>(name, parent, open);
        if (onOpened != null)
            tween.onOpened.AddListener(onOpened);
        if (onClosed != null)
            tween.onClosed.AddListener(onClosed);
        return tween;
    }

    /// <summary>
    /// Each cell carries an Image because DragAndDropCell.Accepts and DragAndDropItem.DragTo read
    /// the Image's raycastTarget. T picks which component of the same cell object is returned:
    /// Transform, RectTransform or the cell itself.
    /// </summary>
    static T Cell<T>(string name, GameObject parent, DragAndDropCell.CellType type) where T : Component
    {
        DragAndDropCell cell = Add<DragAndDropCell>(name, parent);
        cell.cellType = type;
        cell.gameObject.AddComponent<Image>();
        return cell.GetComponent<T>();
    }

    /// <summary>
    /// Produces 52 sprites, suit by suit, named deck_suit_rank, for example red_heart_A at index
    /// 26.
    /// </summary>
    static Sprite[] Faces(string deck) =>
        suits.SelectMany(s => ranks.Select(r => new Sprite(deck + "_" + s + "_" + r))).ToArray();

    /// <summary>
    /// The loader's Image is added to its own object, so the background it shows is drawn by the
    /// Background object.
    /// </summary>
    static void Background()
    {
        BackgroundLoader loader = Add<BackgroundLoader>("Background");
        loader.backgroundImage = loader.gameObject.AddComponent<Image>();
    }

    /// <summary>
    /// A new copy is built on each call; MainMenu and MainGame each make their own. The panel
    /// starts closed (inactive), and its onClosed calls DestroyPanel once a close finishes.
    /// </summary>
    static GameObject SettingsPrefab()
    {
        SettingsScreen settings = Add<SettingsScreen>("Settings");
        GameObject panel = Tween("SettingsPanel", settings.gameObject, false, null, settings.DestroyPanel).gameObject;
        settings.background = panel;
        // Each toggle is stored in a field and also routes its value changes to the screen's
        // handler, so Program's click command, which flips isOn, reaches OnSFXChanged or
        // OnMusicChanged.
        settings.t_sfx = Add<Toggle>("Sound", panel);
        settings.t_sfx.onValueChanged.AddListener(settings.OnSFXChanged);
        settings.t_music = Add<Toggle>("Music", panel);
        settings.t_music.onValueChanged.AddListener(settings.OnMusicChanged);
        settings.restartGO = Button("Restart", panel, settings.OnRestartGameClicked).gameObject;
        settings.mainMenuGO = Button("MainMenuButton", panel, settings.OnMainMenuClicked).gameObject;
        Button("Tutorial", panel, settings.OnTutorialClicked);
        Button("CloseSettings", panel, settings.onCloseClicked);
        return Engine.MakePrefab(settings.gameObject);
    }

    /// <summary>The shop item's parts: locked with its price, active mark and the purchase question.</summary>
    static void ShopItem(GameObject item, out GameObject locked, out Text price, out GameObject active, out GameObject confirm, out Text question, Action yes, Action no)
    {
        // Locked, Active and Confirm are sibling groups under the item; the view's code decides
        // which of them shows.
        locked = Go("Locked", item);
        price = Label("Price", locked);
        active = Go("Active", item);
        Label("ActiveMark", active, "active");
        confirm = Go("Confirm", item);
        question = Label("Question", confirm);
        // The Yes and No handlers come from the caller, so each kind of item answers its own
        // purchase question.
        Button("Yes", confirm, yes);
        Button("No", confirm, no);
    }

    static GameObject DeckItemPrefab()
    {
        // The item object is itself the button, so clicking the DeckItem calls OnCardClicked. The
        // out arguments of ShopItem write straight into the item's fields.
        CardUnlockItem item = Add<CardUnlockItem>("DeckItem");
        item.gameObject.AddComponent<Button>().onClick.AddListener(item.OnCardClicked);
        item.i_sprites = Add<Image>("Face", item.gameObject);
        ShopItem(item.gameObject, out item.lockedGO, out item.t_purchaseCost, out item.activeGO, out item.purchaseConfirmationGO, out item.t_purchaseConfirmation, item.OnCoinPurchaseYes, item.OnCoinPurchaseNo);
        item.purchaseableColor = new Color(0, 0.6f, 0);
        item.lockedColor = grey;
        item.tweenType = LeanTweenType.linear;
        return Engine.MakePrefab(item.gameObject);
    }

    static GameObject BackgroundItemPrefab()
    {
        // Built like the deck item, except that it sets no tweenType.
        BackgroundUnlockItem item = Add<BackgroundUnlockItem>("BackgroundItem");
        item.gameObject.AddComponent<Button>().onClick.AddListener(item.OnBackgroundClicked);
        item.i_background = Add<Image>("Picture", item.gameObject);
        ShopItem(item.gameObject, out item.lockedGO, out item.t_purchaseCost, out item.activeGO, out item.purchaseConfirmationGO, out item.t_purchaseConfirmation, item.OnCoinPurchaseYes, item.OnCoinPurchaseNo);
        item.purchaseableColor = new Color(0, 0.6f, 0);
        item.lockedColor = grey;
        return Engine.MakePrefab(item.gameObject);
    }

    /// <summary>
    /// Creates the profile, the sound manager with its nine named audio sources, both unlock
    /// controllers filled from Decks and Backgrounds, the background, the rewards screen and the
    /// menu, in that order.
    /// </summary>
    static void MainMenu()
    {
        Add<UserProfile>("UserProfile");
        SFXManager sfx = Add<SFXManager>("SFXManager");
        sfx.sfxMixer = new AudioMixer { name = "SFXMixer" };
        sfx.pickup = Add<AudioSource>("pickup", sfx.gameObject);
        sfx.snapIntoPlace = Add<AudioSource>("snapIntoPlace", sfx.gameObject);
        sfx.notValid = Add<AudioSource>("notValid", sfx.gameObject);
        sfx.coinUnlocked = Add<AudioSource>("coinUnlocked", sfx.gameObject);
        sfx.win = Add<AudioSource>("win", sfx.gameObject);
        sfx.lose = Add<AudioSource>("lose", sfx.gameObject);
        sfx.pull3 = Add<AudioSource>("pull3", sfx.gameObject);
        sfx.shuffle = Add<AudioSource>("shuffle", sfx.gameObject);
        sfx.flip = Add<AudioSource>("flip", sfx.gameObject);

        CardUnlockController cards = Add<CardUnlockController>("CardUnlockController");
        for (int i = 0; i < Decks.Length; i++)
            cards.cardUnlocks.Add(new CardUnlock { ID = i, name = Decks[i], cardSpritesheet = Faces(Decks[i]), cardBack = new Sprite(Decks[i] + "_back"), price = i });
        BackgroundUnlockController backgrounds = Add<BackgroundUnlockController>("BackgroundUnlockController");
        for (int i = 0; i < Backgrounds.Length; i++)
            backgrounds.backgroundUnlocks.Add(new BackgroundUnlock { ID = i, name = Backgrounds[i], background = new Sprite("background_" + Backgrounds[i]), price = i });
        Background();

        // The rewards screen starts inactive, and its panel starts closed inside it.
        RewardsScreen rewards = Add<RewardsScreen>("Rewards", null, false);
        GameObject panel = Tween("RewardsPanel", rewards.gameObject, false, null, rewards.DestroyPanel).gameObject;
        rewards.background = panel;
        UnlockStatsPanel stats = Add<UnlockStatsPanel>("Stats", panel);
        stats.t_points = Label("StatPoints", stats.gameObject);
        stats.t_wins = Label("StatWins", stats.gameObject);
        stats.t_coints = Label("StatCoins", stats.gameObject);
        DeckUnlockControllerView deckView = Add<DeckUnlockControllerView>("Decks", panel);
        deckView.itemViewport = Go("DeckList", deckView.gameObject);
        // Each view gets one item prefab, built here, to copy for its entries.
        deckView.cardItemPrefab = DeckItemPrefab();
        BackgroundUnlockControllerView backgroundView = Add<BackgroundUnlockControllerView>("Backgrounds", panel);
        backgroundView.itemViewport = Go("BackgroundList", backgroundView.gameObject);
        backgroundView.backgroundItemPrefab = BackgroundItemPrefab();
        Button("Achievements", panel, rewards.OnAchievementsClicked);
        Button("CloseRewards", panel, rewards.onCloseClicked);

        MainMenu menu = Add<MainMenu>("MainMenu");
        menu.rewardsScreen = rewards;
        menu.settingsPrefab = SettingsPrefab();
        menu.t_coinCount = Label("CoinCount", menu.gameObject);
        // The four menu buttons start inactive, each with an EasyTween. Opening that tween
        // activates the button, because EasyTween switches an inactive object on as it opens.
        menu.startButton = Button("Start", menu.gameObject, menu.OnStartButtonClicked, false).gameObject;
        menu.settingsButton = Button("SettingsButton", menu.gameObject, menu.OnSettingsClicked, false).gameObject;
        menu.rewardsButton = Button("RewardsButton", menu.gameObject, menu.OnRewardsClicked, false).gameObject;
        menu.leaderboardsButton = Button("LeaderboardsButton", menu.gameObject, menu.OnLeaderboardClicked, false).gameObject;
        foreach (GameObject b in new[] { menu.startButton, menu.settingsButton, menu.rewardsButton, menu.leaderboardsButton })
            b.AddComponent<EasyTween>();
    }

    /// <summary>
    /// Builds the board and its controllers, wires their references to one another, and then adds
    /// the tutorial, game over screen, meta buttons and test helpers.
    /// </summary>
    static void MainGame()
    {
        Background();
        GameController game = Add<GameController>("GameController");
        CardController cardController = Add<CardController>("CardController");
        DeckHolder deck = Add<DeckHolder>("DeckHolder");
        WorkingCards working = Add<WorkingCards>("WorkingCards");
        Beehive beehive = Add<Beehive>("Beehive");
        CompletedController completed = Add<CompletedController>("Completed");
        Shuffler shuffler = Add<Shuffler>("Shuffler");
        Timer timer = Add<Timer>("Timer");
        // The Timer gets a tag as well as its name.
        timer.gameObject.tag = "Timer";
        GamePointController points = Add<GamePointController>("GamePoints");

        GameObject slots = Go("Slots");
        // Six slots named Slot1 to Slot6, each with four DropOnly cells named Cell1 to Cell4. This
        // gives Program.Find paths such as Slot3/Cell2.
        game.slots = new CardDropSlot[6];
        for (int i = 0; i < 6; i++)
        {
            CardDropSlot slot = Add<CardDropSlot>("Slot" + (i + 1), slots);
            slot.positions = Enumerable.Range(1, 4).Select(n => Cell<Transform>("Cell" + n, slot.gameObject, DragAndDropCell.CellType.DropOnly).gameObject).ToArray();
            slot.beehive = beehive;
            slot.workingCards = working;
            slot.gc = game;
            game.slots[i] = slot;
        }

        // The card prototype carries the components Card uses: an Image for its sprite, a
        // DragAndDropItem and a Rigidbody2D. Its raycastTarget starts false, so DragTo refuses it
        // until code such as Beehive.showTopCard switches it on.
        Card card = Add<Card>("Card");
        card.gameObject.tag = "Card";
        card.gameObject.AddComponent<Image>().raycastTarget = false;
        card.gameObject.AddComponent<DragAndDropItem>();
        card.gameObject.AddComponent<Rigidbody2D>();
        cardController.cardPrefab = Engine.MakePrefab(card.gameObject);
        cardController.completedController = completed;
        cardController.deckHolder = deck.GetComponent<RectTransform>();

        // The three deck cells are DragOnly: a card can be dragged out of them, but Accepts
        // refuses any drop into them.
        deck.slot1 = Cell<RectTransform>("Deck1", deck.gameObject, DragAndDropCell.CellType.DragOnly);
        deck.slot2 = Cell<RectTransform>("Deck2", deck.gameObject, DragAndDropCell.CellType.DragOnly);
        deck.slot3 = Cell<RectTransform>("Deck3", deck.gameObject, DragAndDropCell.CellType.DragOnly);
        deck.deckBottom = Add<RectTransform>("DeckBottom", deck.gameObject);
        deck.cardController = cardController;
        deck.workingCards = working;
        deck.gameController = game;
        Button("Deck", deck.gameObject, deck.OnDeckClicked);

        // The working cells are DropOnly, so cards can be dropped into them, but DragTo will not
        // start a drag from a card sitting in one.
        working.slot1 = Cell<Transform>("Working1", working.gameObject, DragAndDropCell.CellType.DropOnly).gameObject;
        working.slot2 = Cell<Transform>("Working2", working.gameObject, DragAndDropCell.CellType.DropOnly).gameObject;
        working.slot3 = Cell<Transform>("Working3", working.gameObject, DragAndDropCell.CellType.DropOnly).gameObject;
        working.backStack = Go("BackStack", working.gameObject);
        working.cardController = cardController;
        working.deckHolder = deck;

        // Beehive parents its top card under this DragOnly cell and listens to its OnItemRemoved
        // to bring up the next card.
        beehive.topCell = Cell<DragAndDropCell>("BeehiveTop", beehive.gameObject, DragAndDropCell.CellType.DragOnly);
        beehive.stack = Add<RectTransform>("BeehiveStack", beehive.gameObject);

        // There are thirteen completed items, one per rank from A to K, so an item's index is its
        // rank position.
        completed.completedItem = ranks.Select(r =>
        {
            CompletedItem item = Add<CompletedItem>("Done" + r, completed.gameObject);
            item.image = item.gameObject.AddComponent<Image>();
            item.completedColor = gold;
            item.incompleteColor = grey;
            return item;
        }).ToArray();
        completed.gameController = game;
        completed.shuffler = shuffler;

        shuffler.shufffleContainer = shuffler.gameObject;
        shuffler.startPosition = Add<RectTransform>("ShuffleStart", shuffler.gameObject);

        game.deckHolder = deck;
        game.behive = beehive;
        game.completedController = completed;
        game.shuffler = shuffler;
        // The tutorial and game over screen are built inactive and handed to the controller.
        game.tutController = Tutorial(deck, game.slots);
        game.gameOverController = GameOver(game, points);

        MetaButtonsController meta = Add<MetaButtonsController>("MetaButtons");
        meta.settingsPrefab = SettingsPrefab();
        Button("SettingsButton", meta.gameObject, meta.OnSettingsButtonClicked);
        Button("RestartButton", meta.gameObject, meta.RestartGame);

        // The test keys, screenshot grabber and the DeleteProfile and TempSave buttons sit at the
        // root, next to the game objects.
        TestKeys keys = Add<TestKeys>("TestKeys");
        keys.completedCards = completed;
        Add<ScreenshotGrabber>("ScreenshotGrabber");
        Button("DeleteProfile", null, points.DeleteProfile);
        // The lambda reads UserProfile.Instance at click time, not while the scene is built.
        Button("TempSave", null, () => UserProfile.Instance.TempSaveGame());
    }

    /// <summary>Each step holds a Panel whose tween shows and hides it; the steps' parts lie in it.</summary>
    static T Step<T>(string name, TutorialController tutorial, out GameObject panel) where T : TutorialStep
    {
        // Each step's panel is named Panel and starts closed. Program.Find follows only active
        // children, so a step's hint and buttons can be found by name only once its panel has
        // opened.
        T step = Add<T>(name, tutorial.gameObject);
        EasyTween tween = Tween("Panel", step.gameObject, false, null, step.OnStepAnimatedOut);
        step.tween = tween;
        panel = tween.gameObject;
        return step;
    }

    static TutorialController Tutorial(DeckHolder deck, CardDropSlot[] slots)
    {
        // The tutorial starts inactive. stackedOrder is a new list, so changes the controller
        // makes to it leave TutorialOrder untouched for later games.
        TutorialController tutorial = Add<TutorialController>("Tutorial", null, false);
        tutorial.deckHolder = deck;
        tutorial.stackedOrder = new List<int>(TutorialOrder);
        GameObject panel;

        FirstDragStep first = Step<FirstDragStep>("FirstDragStep", tutorial, out panel);
        Label("Hint", panel, "Drag the ace of spades onto the ace of clubs");
        first.background = Add<Image>("Shade", first.gameObject);
        first.cardSlots = slots;
        first.tController = tutorial;

        BeehiveReplaceStep beehive = Step<BeehiveReplaceStep>("BeehiveReplaceStep", tutorial, out panel);
        // Besides its Panel tween, this step gets a second EasyTween on its own object, whose
        // close moves the tutorial to the next step.
        beehive.gameObject.AddComponent<EasyTween>().onClosed.AddListener(beehive.goToNextStep);
        beehive.slots = slots;
        beehive.step1 = Go("Part1", panel);
        Label("Hint", beehive.step1, "An emptied slot is refilled from the beehive");
        beehive.clickArea = Button("BeehiveClickArea", beehive.step1, beehive.flipToStep2).gameObject;
        beehive.step2 = Go("Part2", panel);
        Label("Hint", beehive.step2, "Drag the ace of hearts onto the aces");

        WorkingDeckStep workingStep = Step<WorkingDeckStep>("WorkingDeckStep", tutorial, out panel);
        workingStep.step1 = Go("Part1", panel);
        Label("Hint", workingStep.step1, "The working cards come from the deck");
        workingStep.clickArea = Button("WorkingClickArea", workingStep.step1, workingStep.goToStep2).gameObject;
        workingStep.step2 = Go("Part2", panel);
        Label("Hint", workingStep.step2, "Click the deck to draw three");
        workingStep.workingCardBlocker = Go("WorkingCardBlocker", workingStep.gameObject);
        workingStep.deckBlocker = Go("DeckBlocker", workingStep.gameObject);

        Step<ClearSlotStep>("ClearSlotStep", tutorial, out panel);
        Label("Hint", panel, "Drag the ace of diamonds onto the aces to clear the slot");

        GenericStep generic = Step<GenericStep>("GenericStep", tutorial, out panel);
        // When the panel finishes opening, the step is asked to leave after a delay of 3.
        generic.tween.onOpened.AddListener(() => generic.OnAnimatedInDelayExit(3));
        Label("Hint", panel, "Clear every value to win");

        FinalStep final = Step<FinalStep>("FinalStep", tutorial, out panel);
        final.tween.onOpened.AddListener(final.OnAnimationStarted);
        Label("Hint", panel, "You are ready");
        Button("Finish", panel, final.goToNextStep);
        // The final step's shade starts inactive, unlike the first step's shade, which starts
        // active.
        final.background = Add<Image>("Shade", final.gameObject, false);

        // This must come after every Step call, because it collects the steps that exist under the
        // tutorial at this point.
        tutorial.steps = tutorial.GetComponentsInChildren<TutorialStep>();
        Button("SkipTutorial", tutorial.gameObject, tutorial.OnSkipTutorialClicked);
        return tutorial;
    }

    static GameOverController GameOver(GameController game, GamePointController points)
    {
        // The game over screen starts inactive. Its win, lose and advert panels start active
        // inside it.
        GameOverController over = Add<GameOverController>("GameOver", null, false);
        over.gameController = game;
        over.gamePointController = points;
        over.winPanel = Go("WinPanel", over.gameObject);
        Label("WinText", over.winPanel, "You win!");
        over.losePanel = Go("LosePanel", over.gameObject);
        Label("LoseText", over.losePanel, "No more moves");
        over.watchAddPanel = Go("WatchAdPanel", over.gameObject);
        Label("Offer", over.watchAddPanel, "Watch an advert to continue?");
        // The WatchAd button has no click listener and is marked by its tag instead.
        Button("WatchAd", over.watchAddPanel, null).gameObject.tag = "WatchAd";
        Button("No", over.watchAddPanel, over.OnNoWatchAdClicked);
        // The coin panel and the continue options are tweens that start closed.
        over.coinUnlockedPanel = Tween("CoinPanel", over.gameObject, false);
        Label("CoinText", over.coinUnlockedPanel.gameObject, "You earned a coin!");
        over.continueOptions = Tween("ContinueOptions", over.gameObject, false);
        Button("PlayAgain", over.continueOptions.gameObject, over.OnPlayAgainClicked);
        Button("Menu", over.continueOptions.gameObject, over.OnReturnToMenuClicked);

        // The score tally starts inactive. Its breakdown and round points start open, while the
        // total and progress panels start closed, and opening the total panel calls
        // readyForTotalUpdate.
        ScoreTallyPanel tally = Add<ScoreTallyPanel>("ScoreTally", over.gameObject, false);
        tally.gameOverController = over;
        tally.p_scoreTalley = Tween("Breakdown", tally.gameObject, true);
        tally.t_items = Label("ItemPoints", tally.p_scoreTalley.gameObject);
        tally.t_slots = Label("SlotPoints", tally.p_scoreTalley.gameObject);
        tally.t_winBonus = Label("WinBonus", tally.p_scoreTalley.gameObject);
        tally.t_speed = Label("SpeedBonus", tally.p_scoreTalley.gameObject);
        tally.p_GamePoints = Tween("RoundPoints", tally.gameObject, true);
        tally.t_overall = Label("Overall", tally.p_GamePoints.gameObject);
        tally.p_totalPoints = Tween("TotalPanel", tally.gameObject, false, tally.readyForTotalUpdate);
        tally.t_totalPoints = Label("TotalPoints", tally.p_totalPoints.gameObject);
        tally.p_pointProgress = Tween("ProgressPanel", tally.gameObject, false);
        tally.pointBar = Add<ProgressBarBehaviour>("PointBar", tally.p_pointProgress.gameObject);
        tally.t_startPointCoin = Label("PrevCoin", tally.p_pointProgress.gameObject);
        tally.t_nextPointCoin = Label("NextCoin", tally.p_pointProgress.gameObject);
        over.scoreTallyPanel = tally;
        return over;
    }

    /// <summary>
    /// Builds 52 faces, Face1 to Face52. Each has a top and a bottom number label and one suit
    /// image, plus the four suit sprites and the two text colours.
    /// </summary>
    static void CardCreator()
    {
        CardCreator creator = Add<CardCreator>("CardCreator");
        creator.heartSprite = new Sprite("heart");
        creator.spadeSprite = new Sprite("spade");
        creator.clubSprite = new Sprite("club");
        creator.diamondSprite = new Sprite("diamond");
        creator.redColor = red;
        creator.blackColor = black;
        for (int i = 0; i < 52; i++)
        {
            CreatorCard_One face = Add<CreatorCard_One>("Face" + (i + 1), creator.gameObject);
            face.t_cardNumbers = new[] { Label("TopNumber", face.gameObject), Label("BottomNumber", face.gameObject) };
            face.i_suitImages = new[] { Add<Image>("Suit", face.gameObject) };
            creator.cards.Add(face);
        }
    }
}
