/*
 * Animates cards with physics and brings them back together. beginShuffle scatters them. Three
 * seconds later stopShuffle turns physics off and sends each card home, and one second after that
 * returnToCenter raises OnShuffleComplete with the same list and deactivates this object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Shuffler : MonoBehaviour
{
    public GameObject shufffleContainer;
    public RectTransform startPosition;
    public List<Card> cards;
    bool isReshuffle = false;
    public delegate void ShuffleComplete(List<Card> cards);
    public event ShuffleComplete OnShuffleComplete;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void beginShuffle(List<Card> cards)
    {
        isReshuffle = true;
        this.cards = cards;

        foreach (Card card in this.cards)
        {
            card.gameObject.transform.SetParent(startPosition.transform);

            card.sendToPosition(startPosition.anchoredPosition, true);
            card.turnOnPhysics();
            card.MoveIt();
        }

        Invoke("stopShuffle", 3);

        SFXManager.Instance.playShuffle();
    }

    /// <summary>
    /// Unlike beginShuffle, it schedules no stop and raises no event, so the cards stay under
    /// physics.
    /// </summary>
    public void explodeOnWin(Card[] cards)
    {
        for (int i = 0; i < cards.Length; i++)
        {
            Card card = cards[i];
            card.gameObject.transform.SetParent(startPosition.transform);
            card.turnOnPhysics();
            card.MoveIt();
        }

    }

    void stopShuffle()
    {
        foreach (Card card in cards)
        {
            card.turnOffPhysics();
            // Each card gets its own random value between 0.5 and 1 as the last argument.
            card.sendToPosition(Vector3.zero, false, false, false, Random.Range(.5f, 1));
        }
        Invoke("returnToCenter", 1);

    }


    void returnToCenter()
    {
        if (OnShuffleComplete != null)
        {
            OnShuffleComplete(cards);
        }
        // Deactivated after the event, so listeners run while this object is still active.
        this.gameObject.SetActive(false);
    }
}
