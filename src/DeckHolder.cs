/*
 * Holds the draw pile as a list whose element 0 is the top card and shows the top three cards in
 * three slots. Cards are drawn three at a time into the working set. When fewer than three remain,
 * the working set goes back to the bottom of the pile; if no card has been played since the
 * previous return, the game is lost. reshuffleAll mixes the beehive and the pile together and
 * splits them back into the same sizes.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeckHolder : MonoBehaviour {

	public RectTransform slot1;
	public RectTransform slot2;
	public RectTransform slot3;

	public CardController cardController;
	public List<Card> deck;

	public WorkingCards workingCards;
	public RectTransform deckBottom;
	public delegate void DrawCards();
	/// <summary>
	/// Set by setCardPlayed and cleared by each returnWorkingDeck. A false value at a return means
	/// no card was played since the previous return.
	/// </summary>
	private bool cardPlayed = false;
	public static event DrawCards OnDrawCards;
    public GameController gameController;
	// Use this for initialization
	void Start () {
		slot1.gameObject.GetComponent<DragAndDropCell>().OnItemRemoved += HandleItemRemoved;
		slot2.gameObject.GetComponent<DragAndDropCell>().OnItemRemoved += HandleItemRemoved;
		slot3.gameObject.GetComponent<DragAndDropCell>().OnItemRemoved += HandleItemRemoved;
	}

	public List<Card> shuffle(){
		cardController.loadCards();
		deck = cardController.Shuffle();
		return deck;
	}


	public void placeDeck(){
		foreach(Card c in deck){
			c.transform.SetParent(deckBottom.transform);
			c.sendToPosition(Vector3.zero, false, false, false, 0.5f);
		}
		buildDeck();
	}

	public void shuffleForTutorial(List<int> preshuffled){
		cardController.loadCards();
		deck = cardController.stackDeckTutorial(preshuffled);
		foreach(Card c in deck){
			c.transform.SetParent(deckBottom.transform);
			c.sendToPosition(Vector3.zero, false, false, false, 0.5f);
		}
		buildDeck();
	}

	/// <summary>
	/// A card dragged out of a display slot leaves the pile, and the display is rebuilt.
	/// </summary>
	void HandleItemRemoved(DragAndDropItem item){
		deck.Remove(item.gameObject.GetComponent<Card>());
		buildDeck();
	}

	/// <summary>
	/// Draws from the front of the list, makes the card clickable again and refreshes the display.
	/// Returns null on an empty pile.
	/// </summary>
	public Card getTopCard(){
		if(deck.Count > 0){
			Card c = deck[0];
			c.gameObject.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
			deck.Remove(c);
			buildDeck();
			return c;
		}
		return null;
	}

	public void clearGame(){
		deck.Clear();
		workingCards.clearGame();
	}

	public void OnDeckClicked(){
		if(OnDrawCards != null){
			OnDrawCards();
		}
		SFXManager.Instance.playPull3();

		buildWorkingset();
	}

	public List<Card> getAllRemainingCards(){
		returnWorkingDeck();
		return deck;
	}
	public void setCardPlayed(){
		cardPlayed = true;
	}

	public void returnWorkingDeck(){
		if(!cardPlayed){
			gameController.gameLost();
		}
		cardPlayed = false;

		// Returned cards are appended to the end of the list, which is the bottom of the pile.
		List<Card> cards = workingCards.returnToDeck();
		foreach(Card card in cards){
			if(card != null){
				card.transform.SetParent(deckBottom.transform);
				card.sendToPosition(Vector3.zero, false, false, false, 0.5f);

			}
		}
		deck.AddRange(cards);
	}

	public void reshuffleAll(Beehive beehive){
		List<Card> tmpDeck = new List<Card>();

		List<Card> workingDeck = workingCards.returnToDeck();
		foreach(Card card in workingDeck){
			if(card != null){
				card.transform.SetParent(deckBottom.transform);
				card.sendToPosition(Vector3.zero, false, false, false, 0.5f);

			}
		}
		deck.AddRange(workingDeck);

		tmpDeck.AddRange(beehive.beehiveDeck);
		tmpDeck.AddRange(deck);
		// Saved so the beehive gets back exactly as many cards as it gave. Which cards it gets
		// comes from the mixed order.
		int beehiveCount = beehive.beehiveDeck.Count;

		List<Card> shuffled = new List<Card>();

		while (tmpDeck.Count > 0){
          	int randomIndex = Random.Range(0, tmpDeck.Count);
          	Card randomCard = tmpDeck[randomIndex];
			randomCard.showCardBack();
			if(randomCard != null){
				shuffled.Add(randomCard);
			}
			tmpDeck.Remove(randomCard);
		}

		List<Card> beehiveCards = new List<Card>();
		for(int j = 0; j < beehiveCount; j++){
			Card card = shuffled[0];
			if(card != null){
				beehiveCards.Add(card);				
			}
			// Each pass removes the first shuffled card, so the beehive takes the first beehiveCount
			// cards of the shuffled order.
			shuffled.Remove(card);	
		}
		beehive.beehiveDeck = beehiveCards;
		deck = shuffled;

	}

	public void buildWorkingset(){
		// When fewer than three cards are left, the working set is recycled first. If the pile is
		// still short after that, fewer than three cards are passed on, possibly none.
		if(deck.Count < 3){
			returnWorkingDeck();
		}
		List<Card> topCards = new List<Card>();
		for(int i = 0; i < 3; i++){
			Card c = getTopCard();
			if(c != null){
				topCards.Add(c);
			}
		}
		workingCards.takeTop3(topCards);
	}

	/// <summary>
	/// The top card goes to slot3, the next to slot2 and the third to slot1. With two cards they
	/// fill slot2 and slot1; with one card only slot1 is used. Each shown card's scale is reset to
	/// 1.
	/// </summary>
	private void buildDeck(){
		if(deck.Count > 2){
			RectTransform r = deck[2].GetComponent<RectTransform>();
      		r.SetParent(slot1.transform);
       		r.localScale = new Vector3(1, 1, 1);
		    deck[2].sendToPosition(Vector3.zero, false, false, false, 0.5f);
			r = deck[1].GetComponent<RectTransform>();
      		r.SetParent(slot2.transform);
       		r.localScale = new Vector3(1, 1, 1);
		   deck[1].sendToPosition(Vector3.zero, false, false, false, 0.5f);
			r = deck[0].GetComponent<RectTransform>();
      		r.SetParent(slot3.transform);
       		r.localScale = new Vector3(1, 1, 1);
		    deck[0].sendToPosition(Vector3.zero, false, false, false, 0.5f);

		}else if(deck.Count > 1){
			RectTransform r = deck[1].GetComponent<RectTransform>();
      		r.SetParent(slot1.transform);
       		r.localScale = new Vector3(1, 1, 1);
		   deck[1].sendToPosition(Vector3.zero, false, false, false, 0.5f);
			r = deck[0].GetComponent<RectTransform>();
      		r.SetParent(slot2.transform);
       		r.localScale = new Vector3(1, 1, 1);
		   deck[0].sendToPosition(Vector3.zero, false, false, false, 0.5f);
		}else if(deck.Count > 0){
			RectTransform r = deck[0].GetComponent<RectTransform>();
      		r.SetParent(slot1.transform);
       		r.localScale = new Vector3(1, 1, 1);
		   deck[0].sendToPosition(Vector3.zero, false, false, false, 0.5f);
		}
	}
}
