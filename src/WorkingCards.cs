/*
 * Holds the cards drawn into play and lays out the last three in three slots, where only the
 * newest card can be dragged and the others are drop-only. Older cards move to a back stack on
 * each layout pass. Removing a card from any slot drops it from the list, tells DeckHolder a card
 * was played and re-lays the slots. returnToDeck hands all cards back and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WorkingCards : MonoBehaviour
{
    public GameObject slot1, slot2, slot3;
    public CardController cardController;
    /// <summary>
    /// Ordered oldest first: getTopCard takes index 0, while the slots show the last three entries.
    /// </summary>
    public List<Card> workingDeck;
    public GameObject backStack;

    public DeckHolder deckHolder;

    // Start is called before the first frame update
    void Start()
    {
        workingDeck = new List<Card>();
        slot1.gameObject.GetComponent<DragAndDropCell>().OnItemRemoved += HandleItemRemoved;
        slot2.gameObject.GetComponent<DragAndDropCell>().OnItemRemoved += HandleItemRemoved;
        slot3.gameObject.GetComponent<DragAndDropCell>().OnItemRemoved += HandleItemRemoved;
    }

    void HandleItemRemoved(DragAndDropItem item)
    {
        workingDeck.Remove(item.gameObject.GetComponent<Card>());
        deckHolder.setCardPlayed();
        // Layout is rebuilt a tenth of a second later rather than at once, by method name through
        // Invoke.
        Invoke("updatePositions", .1f);


    }

    // Update is called once per frame
    void Update()
    {

    }

    public void clearGame()
    {
        workingDeck.Clear();
    }

    public void takeTop3(List<Card> cards)
    {
        workingDeck.AddRange(cards);
        updatePositions();

    }

    public Card getTopCard()
    {
        if (workingDeck.Count > 0)
        {
            // Takes the oldest card, not the newest one shown; returns null on an empty list.
            Card top = workingDeck[0];
            workingDeck.Remove(top);
            updatePositions();
            return top;
        }
        else
        {
            return null;
        }

    }


    public List<Card> returnToDeck()
    {
        foreach (Card card in workingDeck)
        {
            if(card!=null){
                card.showCardBack();
            }
           
        }
        // Copied before clearing so the caller keeps the cards; null entries are skipped for the
        // card back but still returned.
        List<Card> cards = new List<Card>(workingDeck);
        workingDeck.Clear();
        return cards;

    }


    void updatePositions()
    {
        // All slot children move to the back stack first, so each pass starts from empty slots.
        sendToBackstack();
        // With five cards, indices 2 and 3 go to slots 1 and 2 with showCardBack, and index 4 goes
        // to slot 3 as the only draggable card. Indices 0 and 1 stay in the back stack.
        if (workingDeck.Count > 2)
        {
            slot1.SetActive(true);
            slot2.SetActive(true);
            slot3.SetActive(true);

            RectTransform rt = workingDeck[workingDeck.Count - 3].GetComponent<RectTransform>();
            rt.SetParent(slot1.transform);
            rt.localScale = new Vector3(1, 1, 1);
            Card card = workingDeck[workingDeck.Count - 3];
            card.showCardBack();
            card.sendToPosition(Vector3.zero, false, false);

            slot1.GetComponent<DragAndDropCell>().cellType = DragAndDropCell.CellType.DropOnly;
            // Turning raycast targets off keeps covered cards from receiving clicks or drags.
            changeRaycasts(slot1.GetComponentsInChildren<Image>(), false);

            rt = workingDeck[workingDeck.Count - 2].GetComponent<RectTransform>();
            rt.SetParent(slot2.transform);
            rt.localScale = new Vector3(1, 1, 1);
            card = workingDeck[workingDeck.Count - 2];
            card.showCardBack();
            card.sendToPosition(Vector3.zero, false, false);

            slot2.GetComponent<DragAndDropCell>().cellType = DragAndDropCell.CellType.DropOnly;
            changeRaycasts(slot2.GetComponentsInChildren<Image>(), false);

            rt = workingDeck[workingDeck.Count - 1].GetComponent<RectTransform>();
            rt.SetParent(slot3.transform);
            rt.localScale = new Vector3(1, 1, 1);
            card = workingDeck[workingDeck.Count - 1];
            // The third argument is true only for the draggable card; covered cards pass false.
            card.sendToPosition(Vector3.zero, false, true);

            slot3.GetComponent<DragAndDropCell>().cellType = DragAndDropCell.CellType.DragOnly;
            changeRaycasts(slot3.GetComponentsInChildren<Image>(), true);

        }
        else if (workingDeck.Count > 1)
        {
            // Two cards: the older goes to slot 1 as drop-only and the newer to slot 2 as the
            // draggable one, and slot 3 is hidden.
            slot1.SetActive(true);
            slot2.SetActive(true);
            slot3.SetActive(false);

            RectTransform rt = workingDeck[workingDeck.Count - 2].GetComponent<RectTransform>();
            rt.SetParent(slot1.transform);
            rt.localScale = new Vector3(1, 1, 1);
            Card card = workingDeck[workingDeck.Count - 2];
            card.sendToPosition(Vector3.zero, false, false);

            card.showCardBack();
            card.sendToPosition(Vector3.zero, false, false);

            
            slot1.GetComponent<DragAndDropCell>().cellType = DragAndDropCell.CellType.DropOnly;
            changeRaycasts(slot1.GetComponentsInChildren<Image>(), false);


            rt = workingDeck[workingDeck.Count - 1].GetComponent<RectTransform>();
            rt.SetParent(slot2.transform);
            rt.localScale = new Vector3(1, 1, 1);
            card = workingDeck[workingDeck.Count - 1];
            card.sendToPosition(Vector3.zero, false, true);


            slot2.GetComponent<DragAndDropCell>().cellType = DragAndDropCell.CellType.DragOnly;
            changeRaycasts(slot2.GetComponentsInChildren<Image>(), true);


        }
        else if (workingDeck.Count > 0)
        {
            // One card: it sits alone in slot 1, draggable, without showCardBack.
            slot1.SetActive(true);
            slot2.SetActive(false);
            slot3.SetActive(false);

            RectTransform rt = workingDeck[workingDeck.Count - 1].GetComponent<RectTransform>();
            rt.SetParent(slot1.transform);
            rt.localScale = new Vector3(1, 1, 1);
            Card card = workingDeck[workingDeck.Count - 1];
            card.sendToPosition(Vector3.zero, false, true);


            slot1.GetComponent<DragAndDropCell>().cellType = DragAndDropCell.CellType.DragOnly;
            changeRaycasts(slot1.GetComponentsInChildren<Image>(), true);

        }

    }


    void changeRaycasts(Image[] images, bool raycast){
        for(int i = 0; i<images.Length; i++){
            images[i].raycastTarget = raycast;
        }
    }

    void sendToBackstack()
    {
        // Enumerating the returned transform walks its direct children, and each must carry a Card
        // because showCardBack is called on it without a check.
        foreach (RectTransform child in slot1.GetComponentInChildren<RectTransform>())
        {
            child.GetComponent<Card>().showCardBack();
            child.SetParent(backStack.transform);
        }
        foreach (RectTransform child in slot2.GetComponentInChildren<RectTransform>())
        {
            child.GetComponent<Card>().showCardBack();
            child.SetParent(backStack.transform);
        }
        foreach (RectTransform child in slot3.GetComponentInChildren<RectTransform>())
        {
            child.GetComponent<Card>().showCardBack();
            child.SetParent(backStack.transform);
        }

        // Clears raycasts on everything in the back stack so buried cards cannot be picked up.
        changeRaycasts(backStack.GetComponentsInChildren<Image>(),false);
    }

}
