/*
 * Point breakdown for one game; getOverallPoints sums all but startingTotalPoints.
 */
using UnityEngine;

[System.Serializable]
public class GamePoints
{

    public int winBonus, speedBonus,startingTotalPoints, itemsPlacedPoints, clearedSlotsPoints;

    public int getOverallPoints()
    {
        return winBonus + speedBonus + itemsPlacedPoints + clearedSlotsPoints;
    }
}
