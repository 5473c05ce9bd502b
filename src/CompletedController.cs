/*
 * Tracks which card values are complete, one CompletedItem per value, and declares the game won
 * once every item is complete.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CompletedController : MonoBehaviour {
	public CompletedItem[] completedItem;
    public GameController gameController;
	public Shuffler shuffler;

	public void setCardComplete(int cardValue, List<Card> cards){
		completedItem[cardValue].setComplete();

		int s = 0;
		// The win check runs before the cards are animated away, inside the same call.
		for(int i = 0; i < completedItem.Length; i++){
			if(completedItem[i].completed){
				s++;
			}
		}

		if(s == completedItem.Length){
		    gameController.OnGameWon();
            GameWon();
        }

		// Each card moves onto its value's item, shrinks to zero over 0.7 seconds and is then
		// deactivated.
		foreach(Card c in cards){
			c.transform.SetParent(completedItem[cardValue].transform);
			c.sendToPosition(Vector3.zero, false, false, false, 0.5f);
			LeanTween.scale(c.gameObject.GetComponent<RectTransform>(), Vector3.zero, .7f).setOnComplete(()=>{c.gameObject.SetActive(false);});
		}
	}

	public void clearGame(){
		for(int i = 0; i < completedItem.Length; i++){
			completedItem[i].setIncomplete();
		}
	}

	public void bindCardSprites(List<Sprite> cards){
		for(int i = 0; i < completedItem.Length; i++){
			completedItem[i].gameObject.GetComponent<Image>().sprite = cards[i];
		}
	}

    public void GameWon()
    {
        // Reactivates each card found, scales it back to full size and passes them all to the
        // shuffler's win animation.
        Card[] toAnimate = FindObjectsOfType<Card>();
        for (int i = 0; i < toAnimate.Length; i++)
        {
            Card c = toAnimate[i];
            c.gameObject.SetActive(true);
            LeanTween.scale(c.gameObject.GetComponent<RectTransform>(), new Vector3(1, 1, 1), .7f);
        }
        shuffler.gameObject.SetActive(true);
        shuffler.explodeOnWin(toAnimate);
    }
}
