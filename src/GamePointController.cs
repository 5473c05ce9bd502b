/*
 * Accumulates the current game's points from card-slot events. At game end it adds win and speed
 * bonuses and saves the total to the user profile. Handlers subscribe in Start and unsubscribe in
 * OnDestroy, and the starting total is read from the profile in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.UI.ProceduralImage;

public class GamePointController : MonoBehaviour
{
    /// <summary>
    /// Values: 5 per placed card, 20 per cleared slot, 100 for a win, and a speed bonus counting
    /// down from 400.
    /// </summary>
    int winBonus = 100, speedBonus, maxSpeedBonusTime = 400, itemPlacedValue = 5, slotClearedValue = 20;
    public GamePoints currentGamePoints;
   
    // Start is called before the first frame update
    void Start()
    {
        currentGamePoints = new GamePoints();
        CardDropSlot.OnItemPlaced += HandleItemPlaced;
        CardDropSlot.OnSlotCleared += HandleSlotCleared;
        currentGamePoints.startingTotalPoints = UserProfile.Instance.getPoints();
    }

    void OnDestroy()
    {
        CardDropSlot.OnItemPlaced -= HandleItemPlaced;
        CardDropSlot.OnSlotCleared -= HandleSlotCleared;
    }

    void HandleItemPlaced( CardDropSlot slot)
    {
        currentGamePoints.itemsPlacedPoints +=  itemPlacedValue ;  
    }

    void HandleSlotCleared( CardDropSlot slot)
    {
        currentGamePoints.clearedSlotsPoints +=  slotClearedValue ;  
    }


    public bool OnGameOver(bool win,ulong seconds)
    {
        bool unlocked = false; 
        if (win)
        {
            currentGamePoints.winBonus = winBonus;
            // One point per second under 400: 150 seconds gives 250, and 500 seconds gives 0.
            currentGamePoints.speedBonus = Mathf.Max(0, maxSpeedBonusTime - ((int)seconds));
            unlocked = UserProfile.Instance.SaveUserGameData(1, currentGamePoints.getOverallPoints());
        }
        else
        {
            currentGamePoints.winBonus = 0;
            currentGamePoints.speedBonus = 0;
            unlocked = UserProfile.Instance.SaveUserGameData(0, currentGamePoints.getOverallPoints());
        }

        // Returns the profile save's result, which GameOverController uses to decide on the coin
        // panel.
        return unlocked;
      
    }

    public void DeleteProfile()
    {
        UserProfile.Instance.deleteProfile();
    }
}
