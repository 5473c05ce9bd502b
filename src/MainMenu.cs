/*
 * Drives the main menu screen: on Start it touches each manager singleton, shows the coin count
 * and a second later animates the four buttons in. The coin label stays current through the static
 * OnCoinCountChanged event, which is unsubscribed on destroy. Button handlers play the menu sound
 * and open the leaderboard overlay, the rewards panel or a single settings screen, or start the
 * game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Soomla;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	public GameObject startButton;
	public GameObject settingsButton;
	public GameObject rewardsButton;
	public GameObject leaderboardsButton;
	public GameObject settingsPrefab;
	private SettingsScreen settingsScreen;

	public RewardsScreen rewardsScreen;

	public Text t_coinCount;

	// Use this for initialization
	void Start () {
		Invoke("showStartButton",1f);
		BackgroundUnlockController.Instance.getUsersActiveBackground();
		CardUnlockController.Instance.init ();
		UserProfile.Instance.init ();
		SFXManager.Instance.init ();
		UserProfile.OnCoinCountChanged += HandleCoinCountChanged;
		bindCoinCount ();

	}

	void OnDestroy(){
		UserProfile.OnCoinCountChanged -= HandleCoinCountChanged;
	}
	
	void HandleCoinCountChanged (int newCount)
	{
		bindCoinCount ();
	}
	
	private void bindCoinCount(){
		int coinCount = UserProfile.Instance.getCoinCount ();
		// Example: 0 gives "0 coins", 1 gives "1 coin" and 5 gives "5 coins"; a negative count
		// matches no branch and leaves the label unchanged.
		if(coinCount == 0){
			t_coinCount.text = "0 coins";
		} else if(coinCount==1){
			t_coinCount.text = "1 coin";
		} else if(coinCount > 1){
			t_coinCount.text = coinCount.ToString()+" coins";
		}
	}

	// Update is called once per frame
	void Update () {

	}

	public void OnLeaderboardClicked(){
		Trollpants.CloudOnce.Cloud.Leaderboards.ShowOverlay();
	}

	public void OnStartButtonClicked(){
			SFXManager.Instance.playMenuButton();
		UserProfile.Instance.StartGame ();
	}

	private void showStartButton(){
		startButton.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		settingsButton.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		rewardsButton.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		leaderboardsButton.GetComponent<EasyTween>().OpenCloseObjectAnimation();
	}

	public void OnRewardsClicked(){
		rewardsScreen.showPanel ();
			SFXManager.Instance.playMenuButton();
	}

	public void OnSettingsClicked(){
		// While the spawned screen exists further clicks are ignored; once that screen destroys
		// itself, Unity's null check on the destroyed object passes and a new one can open.
		if (settingsScreen != null)
			return;
			SFXManager.Instance.playMenuButton();
		GameObject obj = GameObject.Instantiate(settingsPrefab, Vector3.zero, Quaternion.identity) as GameObject;

		settingsScreen = obj.GetComponent<SettingsScreen> ();
		// false hides the main-menu and restart buttons.
		settingsScreen.init (false);
	}


}
