/*
 * Builds the playing cards from the player's active card set and hands them out as ordered decks.
 * The Instance getter finds a single CardController in the scene, or creates one, and keeps it
 * across scene loads. loadCards creates one Card per sprite in the active sheet, adds each to the
 * shared cards list and passes the spade sprites to the completed display. Shuffle and
 * stackDeckTutorial load that list if it is empty, then drain it into a new order.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardController : MonoBehaviour {

	/// <summary>
	/// Filled with the spade sprites in value order while cards are built. CompletedController
	/// gives entry i to completed item i.
	/// </summary>
	public List<Sprite> completedSprites;
	public Sprite[] cardSprites;
	public Sprite cardBackSprite;
	public List<Card> cards;
	public GameObject cardPrefab;
	public RectTransform deckHolder;
	public CompletedController completedController;

    private static CardController _instance;

    private static object _lock = new object();

    private static bool applicationIsQuitting = false;
    /// <summary>
    /// An instance that is already assigned is returned without searching. Otherwise, under the
    /// lock, it searches the scene: if more than one exists, it logs an error and returns the one
    /// found; if none exists, it creates a new GameObject that carries the component. A found or
    /// created instance is kept through scene loads.
    /// </summary>
    public static CardController Instance
    {
        get
        {
            lock (_lock)
            {
                if (_instance == null) //check for an existing CardController
                {
                    _instance = (CardController)FindObjectOfType(typeof(CardController)); //look for one
                    if (FindObjectsOfType(typeof(CardController)).Length > 1) //if we find too many that is bad, need just 1
                    {
                        Debug.LogError("[Singleton] Something went really wrong " +
                            " - there should never be more than 1 singleton!" +
                            " Reopening the scene might fix it.");
                        return _instance;
                    }

                    if (_instance == null) //if we do not find one, build one
                    {
                        GameObject singleton = new GameObject();
                        _instance = singleton.AddComponent<CardController>();
                        singleton.name = "(singleton) " + typeof(CardController).ToString();

                        DontDestroyOnLoad(singleton);

                        Debug.Log("[Singleton] An instance of " + typeof(CardController) +
                            " is needed in the scene, so '" + singleton +
                            "' was created with DontDestroyOnLoad.");
                    }
                    else
                    {
                        DontDestroyOnLoad(_instance);
                    }
                }

                return _instance;
            }
        }
    }

    public void OnDestroy()
    {
        applicationIsQuitting = true;
    }

    // Use this for initialization
    void Start () {
        cards = new List<Card>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
	
    public List<Card> stackDeckTutorial(List<int> preshuffled){
        if(cards.Count < 1){
            loadCards();
        }
        // workDeck is the same list object as cards, so the removals below empty cards itself.
        List<Card> workDeck = cards;

        List<Card> shuffled = new List<Card>();
        
        // Indices refer to positions in the deck as loaded, because nothing is removed until this
        // loop ends. For example, preshuffled [0, 13] puts the club of value 0 first and the spade
        // of value 0 second, and the remaining cards follow in random order.
        for(int i = 0; i < preshuffled.Count; i++){   
            Card card = workDeck[preshuffled[i]];
            shuffled.Add(card);

        }

        foreach(Card c in shuffled){
            workDeck.Remove(c);
        }

        // Each pass picks a random remaining card, so every order of the leftover cards is equally
        // likely.
        while (workDeck.Count > 0){
            int randomIndex = Random.Range(0, workDeck.Count);
            Card rand = workDeck[randomIndex];
            shuffled.Add(rand);
            workDeck.Remove(rand);
        }

        return shuffled;
    }

    public List<Card> Shuffle(){
        if(cards.Count < 1){
            loadCards();
        }
        List<Card> workDeck = cards;

        List<Card> shuffled = new List<Card>();  

        while (workDeck.Count > 0){
            int randomIndex = Random.Range(0, workDeck.Count);
            Card rand = workDeck[randomIndex];
            shuffled.Add(rand);
            workDeck.Remove(rand);
        }

        return shuffled;
    }

	public void loadCards(){
        CardUnlock cardUnlock = CardUnlockController.Instance.getUsersActiveCard();
        cardSprites = cardUnlock.cardSpritesheet;
        cardBackSprite = cardUnlock.cardBack;
		// Cards are built only while the list is empty, so repeated calls refresh the sprites
		// without duplicating the cards.
		if(cards.Count <= 0){
            for (int i = 0; i < cardUnlock.cardSpritesheet.Length; i++){
                GameObject card = Instantiate(cardPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                card.transform.SetParent(this.transform, false);

                Card c = card.GetComponent<Card>(); 
                c.sendToPosition(Vector3.zero, false, false, false, 0.5f);

                // The sheet index sets the suit in blocks of 13: 0 to 12 clubs, 13 to 25 spades,
                // 26 to 38 hearts, the rest diamonds. The value is the index mod 13, so index 27
                // is the heart of value 1.
                if (i < 13) { 
                    c.suit = Card.SUITS.CLUB;
                }
                else if (i < 26)
                {
                    c.suit = Card.SUITS.SPADE;
                    completedSprites.Add(cardSprites[i]);
                }
                else if (i < 39)
                {
                    c.suit = Card.SUITS.HEART;
                } 
                else
                {
                    c.suit = Card.SUITS.DIAMOND;
                }
                c.sprite = cardSprites[i];
                c.cardValue = i%13;
                cards.Add(c);
            }
            // bindCardSprites indexes this list by completed item, so it needs at least one sprite
            // per item.
            completedController.bindCardSprites(completedSprites);
        }
    }
}
