/*
 * Keeps one scene-persistent copy of the player's progress (unlocked deck and background IDs,
 * wins, points, coins, selections, mute and first-game flags, the ad counter) mirrored in
 * GLPlayerPrefs under the PlayerPrefKeys names. loadProfile reads it all back, writing defaults
 * first for a new player, and the getters load lazily through isLoaded. Changes go through
 * SaveUserProfile, which writes every value, may raise OnProfileChange and then reloads. StartGame
 * chooses between the tutorial path, an ad first, or the main game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using Gamelogic.Extensions;

public class UserProfile : MonoBehaviour
{

	/// <summary>
	/// Raised by the coin purchase methods with the remaining total; coins earned from points do
	/// not raise it.
	/// </summary>
	public delegate void CoinCountChanged( int newCount );
	public static event CoinCountChanged OnCoinCountChanged;


	/// <summary>
	/// Raised by SaveUserProfile when dispatchChange is true, as purchases and SaveUserGameData
	/// pass.
	/// </summary>
	public delegate void ProfileChange();
	public static event ProfileChange OnProfileChange;

	/// <summary>
	/// shouldShowAd needs gamesSinceAd, persisted under Games_Since_Ad, to reach this value, and
	/// gamesInSession, counted only in this run, to be above zero.
	/// </summary>
	public int gamesBeforeAd = 4;
	public int gamesInSession = 0;
	public int gamesSinceAd = 0;
	/// <summary>
	/// Points per coin; SaveUserGameData adds a coin when the running total crosses a multiple of
	/// this.
	/// </summary>
	int pointsForCoin = 1000;
	public int nextCoinPointAmount = 0;
	public int prevCoinPointAmount = 0;

	public int wins;
	public int points;
	public int coins;
	/// <summary>
	/// Set only by loadProfile; the getters and StartGame load on demand while it is false.
	/// </summary>
	public bool isLoaded = false;
	public int activeCardID = 0;
	public int activeBackgroundID = 0;
	public bool firstGame = true;

	/// <summary>
	/// loadProfile replaces both lists with new ones, so references kept from before a load or save
	/// stop tracking the profile.
	/// </summary>
	public List<int> CardUnlockIDs;
	public List<int> BackgroundUnlockIDs;

	bool SFXMuted = false;
	bool MusicMuted = false;

	static object _lock = new object();

	/// <summary>
	/// Returns the scene's UserProfile, or creates a GameObject holding a new one, caches it in
	/// _instance and marks it to survive scene loads.
	/// </summary>
	public static UserProfile Instance
	{
		
		get
		{
			lock (_lock)
			{
				if (_instance == null)
				{
					_instance = (UserProfile)FindObjectOfType(typeof(UserProfile));

					// With duplicates present, the found instance is cached and returned without
					// being marked DontDestroyOnLoad.
					if (FindObjectsOfType (typeof(UserProfile)).Length > 1)
                    {
                        Debug.LogError("[Singleton] Something went really wrong "
                            + " - there should never be more than 1 singleton!"
                            + " Reopening the scene might fix it.");
                        return _instance;
                    }
					
                    if (_instance == null)
					{
                        // A created instance runs Start, and so loadProfile, only later, so
                        // immediate readers rely on the lazy loads in the getters.
                        GameObject singleton = new GameObject();
                        _instance = singleton.AddComponent<UserProfile>();
                        singleton.name = "(singleton) " + typeof(UserProfile).ToString();
                        
                        DontDestroyOnLoad(singleton);
                        Debug.Log("[Singleton] An instance of " + typeof(UserProfile) +
                            " is needed in the scene, so '" + singleton +
                            "' was created with DontDestroyOnLoad.");
                    }else{
						 Debug.Log("userProfileStart");

                        DontDestroyOnLoad(_instance.gameObject);
                    }
				}
				return _instance;
			}
		}
	}
	static UserProfile _instance;
	static bool applicationIsQuitting = false;

    /// <summary>
    /// Unsubscribing keeps AdController from calling HandleAdResult on a destroyed component.
    /// </summary>
    public void OnDestroy () {
        applicationIsQuitting = true;
        AdController.OnShownResult -= HandleAdResult;
    }

	void Start()
	{
		loadProfile ();
	}


	/// <summary>
	/// true zeroes the ad counter, false adds one; the new value is saved either way.
	/// </summary>
	public void updateGameAdValues(bool reset)
	{
		if (reset) {
			gamesSinceAd = 0;
			GLPlayerPrefs.SetInt(PlayerPrefKeys.Scope, PlayerPrefKeys.Games_Since_Ad, 0);
			GLPlayerPrefs.Save ();
		}else{
			Instance.gamesSinceAd ++;
		
			GLPlayerPrefs.SetInt(PlayerPrefKeys.Scope, PlayerPrefKeys.Games_Since_Ad, gamesSinceAd);
			GLPlayerPrefs.Save ();
		}
	
	}
	/// <summary>
	/// The first game sets the unscoped doTutorial pref, stores First_Game as false and loads
	/// MainGame directly, skipping the ad check, gamesInSession and the analytics event. Later
	/// games ask shouldShowAd, then either show an ad and start from HandleAdResult, or count the
	/// game and start at once.
	/// </summary>
	public void StartGame()
	{
		if (!isLoaded) {
			loadProfile ();
		}
			Debug.Log ("firstGame = " + firstGame);
		if(firstGame){
			PlayerPrefs.SetInt("doTutorial", 1);
			PlayerPrefs.Save();
			firstGame = false;
			GLPlayerPrefs.SetBool(PlayerPrefKeys.Scope, PlayerPrefKeys.First_Game, firstGame);
			GLPlayerPrefs.Save();
			Debug.Log("FirstGame saved as = " + 	GLPlayerPrefs.GetBool(PlayerPrefKeys.Scope, PlayerPrefKeys.First_Game, true) );

			SceneManager.LoadSceneAsync(SceneNames.MAIN_GAME, LoadSceneMode.Single);
		}else if(Instance.shouldShowAd()){
			
			// Subscribing before ShowAd means a result raised during that call still reaches
			// HandleAdResult.
			AdController.OnShownResult += HandleAdResult;
            AdController.ShowAd(false);
		}else{
			gamesInSession++;
			doGameStart();
		}
	}

	public void doGameStart()
	{
		
		SceneManager.LoadSceneAsync(SceneNames.MAIN_GAME, LoadSceneMode.Single);
		UnityEngine.Analytics.Analytics.CustomEvent("GameStarted");
	}

	/// <summary>
	/// allowContinue is ignored, so the game starts whatever the ad result; removing the handler
	/// first makes it run once per shown ad.
	/// </summary>
	public void HandleAdResult(bool allowContinue){
		AdController.OnShownResult -= HandleAdResult;
		doGameStart ();
	}

	/// <summary>
	/// Every call moves the saved counter. With gamesBeforeAd 4: gamesSinceAd 4 and gamesInSession
	/// 1 return true and reset it to 0; gamesSinceAd 4 and gamesInSession 0 return false and save
	/// 5.
	/// </summary>
	public bool shouldShowAd()
	{	Debug.Log("gamesSinceAd = " + gamesSinceAd + " : gamesBeforeAd = " + gamesBeforeAd + ": gamesInSession = " + gamesInSession);
		if(gamesSinceAd >= gamesBeforeAd && gamesInSession > 0){
			updateGameAdValues(true);
			return true;
		}else{
			updateGameAdValues(false);
			return false;
		}
	}

	/// <summary>
	/// Records one win worth 1000 points, equal to pointsForCoin, so a non-negative total crosses
	/// one coin boundary, e.g. 1800 to 2800.
	/// </summary>
	public void TempSaveGame()
	{
		SaveUserGameData (1, 1000);
	}

	public int getPoints(){
		if (!isLoaded) {
			loadProfile ();
		}
		return points;
	}


	public void SetActiveCard(int id)
	{
		activeCardID = id;
		SaveUserProfile (false);
	}

	/// <summary>
	/// Overwrites every stored value with the defaults, then reads them back into the fields.
	/// </summary>
	public void deleteProfile(){
		createBeginningUser();
		Instance.loadProfile ();
	}

	public bool isSFXMuted(){
		if (!isLoaded) {
			loadProfile ();
		}
		return SFXMuted;
	}

	public bool isMusicMuted(){

		if (!isLoaded) {
			loadProfile ();
		}
		return MusicMuted;
	}

	/// <summary>
	/// A missing Deck_Ids key marks a profile never saved, so defaults are written first and the
	/// reads below return them.
	/// </summary>
	public void loadProfile(){
		if(!GLPlayerPrefs.HasKey(PlayerPrefKeys.Scope, PlayerPrefKeys.Deck_Ids)){
			createBeginningUser();

		}
		CardUnlockIDs = new List<int>( GLPlayerPrefs.GetIntArray(PlayerPrefKeys.Scope, PlayerPrefKeys.Deck_Ids) );
		gamesSinceAd = GLPlayerPrefs.GetInt(PlayerPrefKeys.Scope, PlayerPrefKeys.Games_Since_Ad, 0);
		BackgroundUnlockIDs = new List<int>( GLPlayerPrefs.GetIntArray(PlayerPrefKeys.Scope, PlayerPrefKeys.Background_Ids) );
		activeCardID = GLPlayerPrefs.GetInt(PlayerPrefKeys.Scope, PlayerPrefKeys.ActiveCardID, 0);
		activeBackgroundID = GLPlayerPrefs.GetInt(PlayerPrefKeys.Scope, PlayerPrefKeys.ActiveBackgroundID, 0);
		wins = GLPlayerPrefs.GetInt(PlayerPrefKeys.Scope, PlayerPrefKeys.Wins, 0);
		points = GLPlayerPrefs.GetInt(PlayerPrefKeys.Scope, PlayerPrefKeys.Points, 0);
		coins = GLPlayerPrefs.GetInt(PlayerPrefKeys.Scope, PlayerPrefKeys.Coins, 0);
		MusicMuted = GLPlayerPrefs.GetBool(PlayerPrefKeys.Scope, PlayerPrefKeys.Mute_Music, false);

		SFXMuted = GLPlayerPrefs.GetBool(PlayerPrefKeys.Scope, PlayerPrefKeys.Mute_SFX, false);
		firstGame = GLPlayerPrefs.GetBool(PlayerPrefKeys.Scope, PlayerPrefKeys.First_Game, true);
		Debug.Log("FirstGame loaded as = " + 	GLPlayerPrefs.GetBool(PlayerPrefKeys.Scope, PlayerPrefKeys.First_Game, true) );

		isLoaded = true;
	}

	/// <summary>
	/// Takes the price from coins, unlocks and selects the card, then saves with dispatch. The
	/// five-deck achievement gets CardUnlockIDs.Count - 1 so starting deck 0 is left out: after the
	/// first purchase the list holds 2 IDs and passes 1.
	/// </summary>
	public void completeCoinCardPurchase(int coinAmount, int cardID)
	{
		coins -= coinAmount;
		activeCardID = cardID;

		//Cloudonce
		CardUnlockIDs.Add (cardID);
		if(!Trollpants.CloudOnce.Achievements.unlock_1_deck.IsUnlocked)
		    Trollpants.CloudOnce.Achievements.unlock_1_deck.Increment(1,1,null);
		if(!Trollpants.CloudOnce.Achievements.unlock_5_decks.IsUnlocked)
		    Trollpants.CloudOnce.Achievements.unlock_5_decks.Increment(CardUnlockIDs.Count - 1,5,null);
		if(OnCoinCountChanged != null)
			OnCoinCountChanged(coins);
		SaveUserProfile (true);
	}

	public void completeCoinBackgroundPurchase(int coinAmount, int backgroundID)
	{
		coins -= coinAmount;
		activeBackgroundID = backgroundID;
		//Cloudonce
		BackgroundUnlockIDs.Add (backgroundID);
		if(!Trollpants.CloudOnce.Achievements.unlock_1_background.IsUnlocked)
		Trollpants.CloudOnce.Achievements.unlock_1_background.Increment(1,1,null);
		if(!Trollpants.CloudOnce.Achievements.unlock_5_backgrounds.IsUnlocked)
			Trollpants.CloudOnce.Achievements.unlock_5_backgrounds.Increment(BackgroundUnlockIDs.Count - 1,5,null);

		if(OnCoinCountChanged != null)
			OnCoinCountChanged(coins);
		SaveUserProfile (true);
	}

	public int getCoinCount()
	{
		if (!isLoaded) {
			loadProfile ();
		}
		return coins;
	}

	/// <summary>
	/// Only writes preferences; apart from the two lists, fields keep their values until
	/// loadProfile reads the defaults back. First_Game is stored true, so the next StartGame takes
	/// the tutorial path.
	/// </summary>
	private void createBeginningUser()
	{
		Debug.Log ("creating Beginning user");
		CardUnlockIDs.Clear();
		CardUnlockIDs.Add (0);

		GLPlayerPrefs.SetIntArray(PlayerPrefKeys.Scope, PlayerPrefKeys.Deck_Ids, CardUnlockIDs.ToArray() );

		BackgroundUnlockIDs.Clear();
		BackgroundUnlockIDs.Add (0);
		GLPlayerPrefs.SetIntArray(PlayerPrefKeys.Scope, PlayerPrefKeys.Background_Ids, BackgroundUnlockIDs.ToArray() );

		GLPlayerPrefs.SetInt(PlayerPrefKeys.Scope, PlayerPrefKeys.Wins, 0);
		GLPlayerPrefs.SetInt(PlayerPrefKeys.Scope, PlayerPrefKeys.Games_Since_Ad, 0);
		GLPlayerPrefs.SetInt(PlayerPrefKeys.Scope, PlayerPrefKeys.ActiveCardID, 0);
		GLPlayerPrefs.SetInt(PlayerPrefKeys.Scope, PlayerPrefKeys.ActiveBackgroundID, 0);
		GLPlayerPrefs.SetInt(PlayerPrefKeys.Scope, PlayerPrefKeys.Points, 0);
		GLPlayerPrefs.SetInt(PlayerPrefKeys.Scope, PlayerPrefKeys.Coins, 0);
		GLPlayerPrefs.SetBool(PlayerPrefKeys.Scope, PlayerPrefKeys.Mute_SFX, false);
		GLPlayerPrefs.SetBool(PlayerPrefKeys.Scope, PlayerPrefKeys.Mute_Music, false);
		GLPlayerPrefs.SetBool(PlayerPrefKeys.Scope, PlayerPrefKeys.First_Game, true);

		GLPlayerPrefs.Save();

	}

	/// <summary>
	/// Writes every field except gamesSinceAd, which updateGameAdValues stores itself.
	/// </summary>
	public void SaveUserProfile(bool dispatchChange = false)
	{
		GLPlayerPrefs.SetIntArray(PlayerPrefKeys.Scope, PlayerPrefKeys.Deck_Ids, CardUnlockIDs.ToArray() );
		GLPlayerPrefs.SetIntArray(PlayerPrefKeys.Scope, PlayerPrefKeys.Background_Ids, BackgroundUnlockIDs.ToArray() );
		GLPlayerPrefs.SetInt(PlayerPrefKeys.Scope, PlayerPrefKeys.Wins, wins);
		GLPlayerPrefs.SetInt(PlayerPrefKeys.Scope, PlayerPrefKeys.ActiveCardID, activeCardID);
		GLPlayerPrefs.SetInt(PlayerPrefKeys.Scope, PlayerPrefKeys.ActiveBackgroundID, activeBackgroundID);
		GLPlayerPrefs.SetInt(PlayerPrefKeys.Scope, PlayerPrefKeys.Points, points);
		GLPlayerPrefs.SetInt(PlayerPrefKeys.Scope, PlayerPrefKeys.Coins, coins);
		GLPlayerPrefs.SetBool(PlayerPrefKeys.Scope, PlayerPrefKeys.Mute_SFX, SFXMuted);
		GLPlayerPrefs.SetBool(PlayerPrefKeys.Scope, PlayerPrefKeys.Mute_Music, MusicMuted);
		GLPlayerPrefs.SetBool(PlayerPrefKeys.Scope, PlayerPrefKeys.First_Game, firstGame);

		GLPlayerPrefs.Save();
		if(dispatchChange && OnProfileChange != null)
			OnProfileChange();
			// Runs on every call, not only with the event, and rebuilds both ID lists from the
			// stored arrays.
			loadProfile();
	}
	public void muteSFX(bool val)
	{ 
		SFXMuted = val;

		GLPlayerPrefs.SetBool(PlayerPrefKeys.Scope, PlayerPrefKeys.Mute_SFX, SFXMuted);
		GLPlayerPrefs.Save();
		Debug.Log("setting mute = " + val);
	}

	public void muteMusic(bool val)
	{ MusicMuted = val;

		GLPlayerPrefs.SetBool(PlayerPrefKeys.Scope, PlayerPrefKeys.Mute_Music, val);
		GLPlayerPrefs.Save();
	}

	public void init()
	{
	}

	/// <summary>
	/// The parameter points is this game's score and hides the field, so the total is this.points.
	/// At most one coin is added per call: 1800 plus 450 gives coin indices 1 and 2, one coin,
	/// prevCoinPointAmount 1000 and nextCoinPointAmount 3000; 1800 plus 2500 reaches index 4 but
	/// still adds one.
	/// </summary>
	public bool SaveUserGameData(int win, int points)
	{

		gamesInSession++;
		int currentPointsValue = this.points;
		bool hasCoin = false;
	
		//increment wins and points 
			wins += win;
			
			this.points += points;

		if(win > 0){
			// Each win achievement gets the total wins against its target of 1, 10, 50, 100 or
			// 200.
			if(!Trollpants.CloudOnce.Achievements.win_1.IsUnlocked)
				Trollpants.CloudOnce.Achievements.win_1.Increment(wins,1,null);
			if(!Trollpants.CloudOnce.Achievements.win_10.IsUnlocked)
				Trollpants.CloudOnce.Achievements.win_10.Increment(wins,10,null);
			if(!Trollpants.CloudOnce.Achievements.win_50.IsUnlocked)
				Trollpants.CloudOnce.Achievements.win_50.Increment(wins,50,null);
			if(!Trollpants.CloudOnce.Achievements.win_100.IsUnlocked)
				Trollpants.CloudOnce.Achievements.win_100.Increment(wins,100,null);
			if(!Trollpants.CloudOnce.Achievements.win_200.IsUnlocked)
				Trollpants.CloudOnce.Achievements.win_200.Increment(wins,200,null);

		}
		//determin if increase in coins

		int prevCoins = currentPointsValue / pointsForCoin;
		int nowCoins = this.points / pointsForCoin;
		hasCoin = (nowCoins > prevCoins);

			if (hasCoin) {	
				coins++;

			}

	
		//set the "rounded" values for the next and previous coin amounts
		
		prevCoinPointAmount = prevCoins * pointsForCoin;

		
		nextCoinPointAmount = nowCoins * pointsForCoin + pointsForCoin;		
		//save data and submit scores to the leaderboards

		SaveUserProfile(true);
		// OverallPoints gets the running total; HighGame gets this game's score through the
		// parameter.
		Trollpants.CloudOnce.Leaderboards.OverallPoints.SubmitScore(this.points);
		Trollpants.CloudOnce.Leaderboards.HighGame.SubmitScore(points);
		return hasCoin;
	}


	void Update()
	{
	}
	
}
