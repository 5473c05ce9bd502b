/*
 * Shows the game's point breakdown, then animates the game's points counting down into the user's
 * running total while a progress bar fills between two coin thresholds. bind fills the texts and
 * schedules the transition four seconds later. readyForTotalUpdate starts the count and tells
 * GameOverController the transitions are done.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using UnityEngine.UI.ProceduralImage;
using ProgressBar;

public class ScoreTallyPanel : MonoBehaviour
{
    public GamePoints gamePoints;
    public Text t_items, t_slots, t_speed, t_overall, t_winBonus, t_totalPoints;

    public EasyTween p_scoreTalley, p_GamePoints, p_totalPoints, p_pointProgress;

    int currentGamePointDisplay, currentUserPointDisplay,countDownIncrement = 1;

    public GameOverController gameOverController;

    public ProgressBarBehaviour pointBar;

    public Text t_startPointCoin, t_nextPointCoin;

    // Start is called before the first frame update

    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }


    public void bind(GamePoints gamePoints)
    {
        this.gamePoints = gamePoints;
        currentGamePointDisplay = gamePoints.getOverallPoints();
        currentUserPointDisplay = gamePoints.startingTotalPoints;
        t_totalPoints.text = gamePoints.startingTotalPoints.ToString();
        t_items.text = gamePoints.itemsPlacedPoints.ToString();
        t_slots.text = gamePoints.clearedSlotsPoints.ToString();
        t_speed.text = gamePoints.speedBonus.ToString();
        t_winBonus.text = gamePoints.winBonus.ToString();
        t_overall.text = gamePoints.getOverallPoints().ToString();

        // Invoked by method name, so renaming startTotalPointTransition breaks this without a
        // compile error.
        Invoke("startTotalPointTransition", 4);

    }

    void startTotalPointTransition()
    {
        p_GamePoints.OpenCloseObjectAnimation();
        p_scoreTalley.OpenCloseObjectAnimation();
        p_totalPoints.OpenCloseObjectAnimation();
        p_pointProgress.OpenCloseObjectAnimation();

        t_startPointCoin.text = UserProfile.Instance.prevCoinPointAmount.ToString();
        t_nextPointCoin.text = UserProfile.Instance.nextCoinPointAmount.ToString();

    }

    public void readyForTotalUpdate()
    {
        // Ticks every 0.01 s and moves one point per tick, so 450 game points take 450 ticks.
        InvokeRepeating("updateTotalPoints", .01f, .01f);
        gameOverController.gameScoreTransitionsComplete();
    }

    void updateTotalPoints()
    {

        currentGamePointDisplay -= countDownIncrement;

        currentUserPointDisplay += countDownIncrement;

        t_totalPoints.text = currentUserPointDisplay.ToString();
        t_overall.text = currentGamePointDisplay.ToString();

        // The display total is remapped so the bar shows progress from the previous to the next
        // coin threshold.
        float val = Remap(currentUserPointDisplay,  UserProfile.Instance.prevCoinPointAmount,  UserProfile.Instance.nextCoinPointAmount, 0, 100);

        pointBar.Value = val;


        // Stops only on the tick when both counters have passed their targets; until then, a
        // counter already past its target shows its clamped value.
        bool stop = true;

        if (currentUserPointDisplay > UserProfile.Instance.points)
        {
            t_totalPoints.text = UserProfile.Instance.points.ToString();
        }
        else
        {
            stop = false;
        }

        if (currentGamePointDisplay < 0)
        {

            t_overall.text = "0";
        }
        else
        {
            stop = false;
        }

        if (stop)
        {
            CancelInvoke("updateTotalPoints");
        }




    }


    public float Remap(float value, float from1, float to1, float from2, float to2)
    {
        // Linear map, e.g. (1200 - 1000) / (1500 - 1000) * (100 - 0) + 0 = 40.
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }

}
