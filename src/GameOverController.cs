/*
 * Drives the end-of-game screens. A win goes straight to scoring. A loss first offers an ad, and
 * if the ad allows continuing, the remaining cards are reshuffled and this screen is hidden.
 * GamePointController does the scoring, and its save result decides whether the coin panel appears
 * once ScoreTallyPanel reports its transitions are done.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using UnityEngine.UI.ProceduralImage;

public class GameOverController : MonoBehaviour
{
    public ScoreTallyPanel scoreTallyPanel;
    public GameObject watchAddPanel, losePanel, winPanel;
    Button watchAd;
    bool listenerAdded = false;
    public GamePointController gamePointController;
    public GameController gameController;

    public EasyTween coinUnlockedPanel, continueOptions;

    /// <summary>
    /// Set from OnGameOver's save result and read later in gameScoreTransitionsComplete.
    /// </summary>
    bool coinUnlocked = false;


    // Use this for initialization
    void Start()
    {

    }

    public void Win(ulong seconds)
    {
        Analytics.CustomEvent("GameOver_Win");
        gameObject.SetActive(true);
        watchAddPanel.SetActive(false);
        winPanel.SetActive(true);
        losePanel.SetActive(false);
        coinUnlocked = gamePointController.OnGameOver(true, seconds);
        scoreTallyPanel.bind(gamePointController.currentGamePoints);
        scoreTallyPanel.gameObject.SetActive(true);
        SFXManager.Instance.playWin();


    }

    public void Lose()
    {
        gameObject.SetActive(true);
        winPanel.SetActive(false);
        SFXManager.Instance.playLose();
        watchAddPanel.SetActive(true);
        losePanel.SetActive(true);
        GameObject obj = GameObject.FindWithTag("WatchAd");
        if (obj)
        {
            watchAd = obj.GetComponent<Button>();
            // Keeps a new click listener from being stacked onto the same button on every loss.
            if (!listenerAdded)
            {
                watchAd.onClick.AddListener(() =>
                {
                    Analytics.CustomEvent("GameOver_ShowAd");
                    ShowAd();
                });
                listenerAdded = true;
            }
        }
       
        else
        {
            // With no WatchAd-tagged object there is no ad to offer, so the loss is scored at
            // once.
            reallyLose();
        }

    }

    public void OnNoWatchAdClicked()
    {
        reallyLose();
    }

    public void reallyLose()
    {
        Analytics.CustomEvent("GameOver_NoAd");
        watchAddPanel.SetActive(false);
        winPanel.SetActive(false);
        losePanel.SetActive(true);
        // Seconds are unused on a loss, which gets no win or speed bonus.
        coinUnlocked = gamePointController.OnGameOver(false, 0);
        scoreTallyPanel.bind(gamePointController.currentGamePoints);
        scoreTallyPanel.gameObject.SetActive(true);
    }


    public void gameScoreTransitionsComplete()
    {
        
        // The coin panel and its sound come before the continue options, and only when the save
        // reported an unlock.
        if (coinUnlocked)
        {
            coinUnlockedPanel.OpenCloseObjectAnimation();
            SFXManager.Instance.playCoinUnlocked();
        }

        continueOptions.OpenCloseObjectAnimation();
    }


    void ShowAd()
    {
        // Subscribed just before showing; the handler removes itself first, so each ad result is
        // handled once.
        AdController.OnShownResult += AdController_OnShownResult;
        UserProfile.Instance.updateGameAdValues( true );
        AdController.ShowAd(true);
    }

    void AdController_OnShownResult(bool allowContinue)
    {
        AdController.OnShownResult -= AdController_OnShownResult;
        if (!allowContinue)
        {
            reallyLose();
        }
        else
        {
           
            gameController.ReshuffleRemainingCards();
            losePanel.SetActive(false);
            this.gameObject.SetActive(false);

        }
      

    }


    public void OnPlayAgainClicked()
    {
        UserProfile.Instance.StartGame();
    }

    public void OnReturnToMenuClicked()
    {
        SceneManager.LoadScene(SceneNames.MAIN_MENU);
    }
}
