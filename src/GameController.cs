/*
 * Runs a round of the game. It chooses between the tutorial and a normal start, shuffles the cards
 * through the shuffler's animation, deals them and reports wins and losses. After the shuffle
 * completes, the deck is placed, one card goes to each slot, ten go to the beehive and three go to
 * the working set. checkForDupes runs after each card placement and each drag end.
 * Shuffle-complete handlers are added just before each shuffle and remove themselves when called,
 * so each shuffle runs its handler once.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour {
	public CardDropSlot[] slots;
	public DeckHolder deckHolder;
	public Beehive behive;
	public CompletedController completedController;
	private Timer timer;

	public GameOverController gameOverController;
	public TutorialController tutController;

    public bool doTutorial = true;

	public Shuffler shuffler;

	// Use this for initialization
	void Start () {
        CardDropSlot.OnCardPlaced += HandleCardPlaced;
	}

    void HandleCardPlaced(){
        checkForDupes();
    }
	
	void Awake () {
        // The flag is read, then reset to 0 and saved, so the tutorial runs only on the next load
        // after the flag is set.
        doTutorial = PlayerPrefs.GetInt("doTutorial", 0) > 0;

        PlayerPrefs.SetInt("doTutorial", 0);
        PlayerPrefs.Save();

        GetTimerReference();

        if(doTutorial){
            tutController.gameObject.SetActive(true);
            // Both starts are delayed half a second with Invoke. When the tutorial is not used,
            // its controller is destroyed.
            Invoke("startTutorial", .5f);
        } else {
            Destroy(tutController.gameObject);
            Invoke("startGame", .5f);
        }
        DragAndDropItem.OnItemDragEndEvent += handleItemDropped;
    }

    void handleItemDropped(DragAndDropItem item){
        checkForDupes();
    }

    void OnDestroy(){
        CardDropSlot.OnCardPlaced -= HandleCardPlaced;
        DragAndDropItem.OnItemDragEndEvent -= handleItemDropped;
    }


    public void ReshuffleRemainingCards(){
        shuffler.gameObject.SetActive(true);
        List<Card> remainingStack = new List<Card>();
        // reshuffleAll must come before the reads, since it replaces beehiveDeck and deck.
        // getAllRemainingCards also returns the working set again, which can report a loss.
        deckHolder.reshuffleAll(behive);
        remainingStack.AddRange(behive.beehiveDeck);
        remainingStack.AddRange(deckHolder.getAllRemainingCards());
        shuffler.OnShuffleComplete += HandleReShuffleComplete;
        shuffler.beginShuffle(remainingStack);
    }

    void HandleReShuffleComplete(List<Card> cards){
        shuffler.OnShuffleComplete -= HandleReShuffleComplete;

        behive.repositionAfterReshuffle();
        deckHolder.placeDeck();  
        deckHolder.buildWorkingset();    
    }

    public void startTutorial(){
        tutController.showNextStep();
        tutController.createStackedDeck();
        Invoke("beginShuffle", 0.1f);
        checkForDupes();
    }

    public void startGame(){
        // shuffle fills deckHolder.deck, which beginShuffle later passes to the shuffler.
        deckHolder.shuffle();
        Invoke("beginShuffle", 0.1f);
    }

    void beginShuffle(){
        shuffler.OnShuffleComplete += HandleShuffleComplete;
        shuffler.beginShuffle(deckHolder.deck);
    }
    
    void HandleShuffleComplete(List<Card> cards){
        shuffler.OnShuffleComplete -= HandleShuffleComplete;
        deckHolder.placeDeck();  
        dealCards();
        checkForDupes();
    }

    private void dealCards(){
        // When the pile runs out, getTopCard returns null. placeCard ignores a null card, but
        // topGroup below would still hold it.
        for(int i = 0; i < slots.Length; i++){
            Card c = deckHolder.getTopCard();
            slots[i].placeCard(c);
        }

        List<Card> topGroup = new List<Card>();
        for(int i = 0; i < 10; i++){
            Card c = deckHolder.getTopCard();
            topGroup.Add(c);
        }
        behive.takeTop10(topGroup);
        deckHolder.buildWorkingset();
    }

    private void clearGame(){
        // Cards are found by the Card tag and destroyed immediately, so the count logged below is
        // taken after they are gone.
        GameObject[] cardObjects = GameObject.FindGameObjectsWithTag("Card");
        for(int i = 0; i < cardObjects.Length; i++){
            DestroyImmediate(cardObjects[i]);
        }
        for(int i = 0; i < slots.Length; i++){
            slots[i].clearSlot();
        }
        deckHolder.clearGame();
        completedController.clearGame();        
        behive.clearGame();
        Debug.Log("card count = " + GameObject.FindGameObjectsWithTag("Card").Length);

    }

    public void setCardComplete(int cardValue, List<Card> cards){
        completedController.setCardComplete(cardValue, cards);
    }

    /// <summary>
    /// Flags are cleared first, then every pair of slots is compared by bottom card value. For
    /// bottom values [3, 5, 3], slots 0 and 2 are both flagged.
    /// </summary>
    public void checkForDupes(){
        for(int i = 0; i < slots.Length; i++){          
                slots[i].setDupe(false);
        }

        for(int i = 0; i < slots.Length; i++){
            if(slots[i].positions[0] != null && slots[i].positions[0].GetComponentInChildren<Card>() != null){
                int val = slots[i].positions[0].GetComponentInChildren<Card>().cardValue;
                for(int j = i + 1; j < slots.Length; j++){
                    if(slots[j].positions[0].GetComponentInChildren<Card>() != null && slots[j].positions[0].GetComponentInChildren<Card>().cardValue == val){
                        slots[i].setDupe(true);
                        slots[j].setDupe(true);
                    }

                }
            }
        }
    }

    public void gameLost(){
		gameOverController.Lose();
    }

    void GetTimerReference()
    {

        GameObject timerObject = GameObject.FindWithTag("Timer");
        if (timerObject == null)
        {
            Debug.LogWarning("Unable to locate Timer object in scene...");
            return;
        }
        
        timer = timerObject.GetComponent<Timer>();
    }

    void StartTimer()
    {
        if (timer != null)
        {
            timer.StartRecording();
        }
    }

    void StopTimer()
    {
        if (timer != null)
        {
            timer.StopRecording();
        }
    }

    public void OnGameWon()
    {
        StopTimer();
        // Reports 0 seconds when no Timer was found in the scene.
        ulong seconds = timer != null ? timer.Seconds() : 0;
        Debug.LogFormat("You win. Total time: {0}sec(s)", seconds);
        gameOverController.Win(seconds);
    }
}
