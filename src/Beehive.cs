using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pile dealt ten cards at the start. Its last card is the top: face up and draggable in a
/// DragOnly cell; the rest lie face down in the stack beneath it.
/// </summary>
public class Beehive : MonoBehaviour {

	public List<Card> behiveDeck;
	public DragAndDropCell topCell;
	public RectTransform stack;

	// Use this for initialization
	void Start () {
		topCell.OnItemRemoved += HandleItemRemoved;
	}

	void HandleItemRemoved(DragAndDropItem item){
		// The top card was dragged out; the next one takes its place.
		behiveDeck.Remove(item.GetComponent<Card>());
		showTopCard();
	}

	/// <summary>
	/// Nulls, dealt when the deck ran short, are skipped.
	/// </summary>
	public void takeTop10(List<Card> cards){
		foreach(Card c in cards){
			if(c != null){
				behiveDeck.Add(c);
			}
		}
		repositionAfterReshuffle();
	}

	/// <summary>
	/// Takes the top card off the pile; null when empty.
	/// </summary>
	public Card getTopCard(){
		if(behiveDeck.Count == 0){
			return null;
		}
		Card c = behiveDeck[behiveDeck.Count - 1];
		behiveDeck.Remove(c);
		showTopCard();
		return c;
	}

	public void repositionAfterReshuffle(){
		foreach(Card c in behiveDeck){
			c.transform.SetParent(stack);
			c.showCardBack();
			c.GetComponent<Image>().raycastTarget = false;
			c.sendToPosition(Vector3.zero, false, false, false, 0.5f);
		}
		showTopCard();
	}

	void showTopCard(){
		if(behiveDeck.Count > 0){
			Card c = behiveDeck[behiveDeck.Count - 1];
			c.transform.SetParent(topCell.transform);
			c.GetComponent<Image>().raycastTarget = true;
			c.sendToPosition(Vector3.zero, false, true, false, 0.5f);
		}
	}

	public void clearGame(){
		behiveDeck.Clear();
	}
}
