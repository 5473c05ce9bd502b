/*
 * Manages one pile where cards of a single value are stacked in a row of drag-and-drop cells, up
 * to four cards. Drag start and end events switch the cells' raycasts on and off, so the cells
 * only take drops while a card is being dragged. A drop is accepted onto an empty pile or onto a
 * matching value. The fourth card schedules setComplete, which hands the set to GameController and
 * refills the pile from the beehive or, failing that, from the working cards. updatePositions
 * keeps cards packed toward cell 0 and decides which cells are shown and which cell can swap.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardDropSlot : MonoBehaviour
{
    public GameObject[] positions;
    public int occupiedCount;
    public Beehive beehive;
    public WorkingCards workingCards;

    public GameController gc;
    public bool hasDupe;
    /// <summary>
    /// While the tutorial pause is on, a removal is recorded in pendingReplace instead of being
    /// handled, and fixTutorialPause replays it later.
    /// </summary>
    private bool tutorialPause = false;
    private bool pendingReplace = false;

    public delegate void ItemPlaced(CardDropSlot slot);
    public static event ItemPlaced OnItemPlaced;

    public delegate void SlotCleared(CardDropSlot slot);
    public static event SlotCleared OnSlotCleared;

    public delegate void DropInvalid();
    public static event DropInvalid OnDropInvalid;

    public delegate void CardPlaced();
    public static event CardPlaced OnCardPlaced;

    // Use this for initialization
    void Start()
    {
        updatePositions();
        for (int i = 0; i < positions.Length; i++)
        {
            positions[i].GetComponent<DragAndDropCell>().OnItemPlaced += HandleItemPlaced;
            positions[i].GetComponent<DragAndDropCell>().OnValidateDrop += HandleItemValidateDrop;
            positions[i].GetComponent<DragAndDropCell>().OnItemRemoved += HandleItemRemoved;
        }
        DragAndDropItem.OnItemDragStartEvent += DragAndDropItem_OnItemDragStartEvent;
        DragAndDropItem.OnItemDragEndEvent += DragAndDropItem_OnItemDragEndEvent;

        turnOffRaycasts();

    }

    void OnDestroy()
    {
        DragAndDropItem.OnItemDragStartEvent -= DragAndDropItem_OnItemDragStartEvent;
        DragAndDropItem.OnItemDragEndEvent -= DragAndDropItem_OnItemDragEndEvent;
    }

    public void setTutorialPause(bool pause){
        tutorialPause = pause;
    }

    /// <summary>
    /// The item argument is not read, which lets fixTutorialPause pass null. A pile that becomes
    /// empty is refilled at once if the beehive or the working cards can supply a card.
    /// </summary>
    void HandleItemRemoved(DragAndDropItem item)
    {
        if(tutorialPause){
            pendingReplace = true;
            return;
        }
        occupiedCount--;
        
        if (occupiedCount == 0)
        {
            Card c = beehive.getTopCard();
            if (c == null)
            {
                c = workingCards.getTopCard();
            }
            if (c != null)
            {
                placeCard(c);
            }
        }
        updatePositions();
    }

    public void fixTutorialPause(){
        if(pendingReplace){
            pendingReplace = false;
            HandleItemRemoved(null);
        }
    }

    void DragAndDropItem_OnItemDragEndEvent(DragAndDropItem item){
        turnOffRaycasts();
    }

    private void turnOffRaycasts(){
        for (int i = 0; i < positions.Length; i++)
        {
            if(positions[i] != null){
                positions[i].GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
            }
        }
    }
    private void turnOnRaycasts(){
        for (int i = 0; i < positions.Length; i++)
        {
            if(positions[i] != null){
                positions[i].GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
            }
        }
    }

    void DragAndDropItem_OnItemDragStartEvent(DragAndDropItem item){
        turnOnRaycasts();
    }

    public void clearSlot(){
        occupiedCount = 0;
        updatePositions();
    }

    /// <summary>
    /// Only the bottom card, in cell 0, decides the pile's value. Dropping that same card back onto
    /// it is refused and raises OnDropInvalid, the same as a value mismatch.
    /// </summary>
    bool HandleItemValidateDrop(DragAndDropItem item)
    {
        if (positions[0].GetComponentInChildren<Card>() != null)
        {
            if (positions[0].GetComponentInChildren<Card>().cardValue == item.GetComponent<Card>().cardValue && positions[0].GetComponentInChildren<Card>() != item.GetComponent<Card>())
            {
                return true;
            } else {
                if (OnDropInvalid != null)
                {
                    OnDropInvalid();
                }
                return false;
            }
        }
        else
        {
            return true;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void HandleItemPlaced()
    {
        occupiedCount++;
        if (OnItemPlaced != null)
        {
            OnItemPlaced(this);
        }
        updatePositions();
        // Invoke runs setComplete 0.1 seconds later, outside this drop handler.
        if (occupiedCount == 4)
        {
            Invoke("setComplete", .1f);
        }
    }

    public void setDupe(bool isDupe){
        hasDupe = isDupe;
    }

    void setComplete()
    {
        Debug.Log("set complete");
        // Collects the card found in each cell, in cell order, and completes the set under the
        // value of the card in cell 0.
        List<Card> cards = new List<Card>();
        for (int i = 0; i < positions.Length; i++)
        {
            cards.Add(positions[i].GetComponentInChildren<Card>());
        }

        gc.setCardComplete(positions[0].GetComponentInChildren<Card>().cardValue, cards);
        occupiedCount = 0;

        Card c = beehive.getTopCard();
        if (c == null)
        {
            c = workingCards.getTopCard();
        }
        if (c != null)
        {
            placeCard(c);
        }

        updatePositions();
        if (OnSlotCleared != null)
        {
            OnSlotCleared(this);
        }
    }

    /// <summary>
    /// Places c at the bottom cell and sets the count to 1, whatever was counted before. A null
    /// card leaves the slot unchanged.
    /// </summary>
    public void placeCard(Card c)
    {
        if (c != null)
        {
            Transform r = positions[0].gameObject.transform;
            c.transform.SetParent(r, true);
            c.sendToPosition(Vector3.zero, false, true, false, 0.5f);
            c.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
            occupiedCount = 1;
            updatePositions();
            if(OnCardPlaced != null){
                OnCardPlaced();
            }
            turnOffRaycasts();
        }
    }

    private void updatePositions()
    {

        // The first pass closes gaps: when a cell holds more children than the cell below it, its
        // first child moves down one cell. For example, child counts [1,0,1,0] become [1,1,0,0].
        // After a move prevCount is reset to 0, so the next cell is compared against 0.
        int prevCount = positions[0].transform.childCount;

        for (int i = 1; i < positions.Length; i++)
        {
            int currentCount = positions[i].transform.childCount;
            if (currentCount > prevCount)
            {
                positions[i].transform.GetChild(0).SetParent(positions[i - 1].transform);
                positions[i - 1].GetComponentInChildren<Card>().sendToPosition(Vector3.zero, true, false, false, 0.5f);
                prevCount = 0;
            }
            else
            {
                prevCount = currentCount;
            }
        }

        // The second pass shows cells 0 through occupiedCount, which leaves one empty cell above
        // the stack to drop onto, and hides the rest. With occupiedCount 2 and four cells, cells 0
        // to 2 are shown and cell 3 is hidden.
        for (int i = 0; i < positions.Length; i++)
        {
            positions[i].GetComponent<DragAndDropCell>().cellType = DragAndDropCell.CellType.DropOnly;
            positions[i].SetActive(true);
            if (i > occupiedCount)
            {

                positions[i].SetActive(false);
            }
        }
        // Only the top occupied cell allows swapping; every other cell accepts drops only.
        if (occupiedCount > 0)
        {
            positions[occupiedCount - 1].GetComponent<DragAndDropCell>().cellType = DragAndDropCell.CellType.Swap;
        }
    }
}
