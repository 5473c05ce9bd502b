using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pile dealt ten cards at the start. Its last card is the top: face up and draggable in a
/// DragOnly cell; the rest lie face down in the stack beneath it.
/// </summary>
public class Beehive : MonoBehaviour {

	public List<Card> beehiveDeck;
	public DragAndDropCell topCell;
	public RectTransform stack;

	// Use this for initialization
	void Start () {
		topCell.OnItemRemoved += HandleItemRemoved;
	}

	void HandleItemRemoved(DragAndDropItem item){
		// The top card was dragged out; the next one takes its place.
		beehiveDeck.Remove(item.GetComponent<Card>());
		showTopCard();
	}

	/// <summary>
	/// Nulls, dealt when the deck ran short, are skipped.
	/// </summary>
	public void takeTop10(List<Card> cards){
		foreach(Card c in cards){
			if(c != null){
				beehiveDeck.Add(c);
			}
		}
		repositionAfterReshuffle();
	}

	/// <summary>
	/// Takes the top card off the pile; null when empty.
	/// </summary>
	public Card getTopCard(){
		if(beehiveDeck.Count == 0){
			return null;
		}
		Card c = beehiveDeck[beehiveDeck.Count - 1];
		beehiveDeck.Remove(c);
		showTopCard();
		return c;
	}

	public void repositionAfterReshuffle(){
		foreach(Card c in beehiveDeck){
			c.transform.SetParent(stack);
			c.showCardBack();
			c.GetComponent<Image>().raycastTarget = false;
			c.sendToPosition(Vector3.zero, false, false, false, 0.5f);
		}
		showTopCard();
	}

	void showTopCard(){
		if(beehiveDeck.Count > 0){
			Card c = beehiveDeck[beehiveDeck.Count - 1];
			c.transform.SetParent(topCell.transform);
			c.GetComponent<Image>().raycastTarget = true;
			c.sendToPosition(Vector3.zero, false, true, false, 0.5f);
		}
	}

	public void clearGame(){
		beehiveDeck.Clear();
	}
}
