/*
 * Holds the configured list of card unlocks and answers lookups on it through a lazily found
 * singleton. The Instance getter finds an existing controller in the scene or creates one on a new
 * GameObject, and marks it to survive scene loads. getCardUnlocks loads the user profile if needed
 * and marks each unlock whose ID appears in the profile's unlocked card IDs. getUsersActiveCard
 * picks the unlock matching the profile's activeCardID.
 */
using UnityEngine;
using Soomla;
using System.Collections.Generic;
using System.Linq;

public class CardUnlockController : MonoBehaviour {

	public List<CardUnlock> cardUnlocks;
	
	private static CardUnlockController _instance;
	
	#region singleton
	private static object _lock = new object();
	private static bool applicationIsQuitting = false;
	
	public static CardUnlockController Instance
	{
		get
		{
			// The lock makes the check-and-create a single step for all callers of Instance.
			lock(_lock){
				if (_instance == null)
				{
					//only find once instead of twice
					//only look for one instance
					_instance = (CardUnlockController)FindObjectOfType(typeof(CardUnlockController));
					
					//error if there is more than one instance
					if (FindObjectsOfType(typeof(CardUnlockController)).Length > 1)
					{
						Debug.LogError("[Singleton] Something went really wrong " +
						               " - there should never be more than 1 singleton!" +
						               " Reopening the scene might fix it.");
						// With more than one controller present, the first one found is returned
						// without being marked DontDestroyOnLoad.
						return _instance;
					}
					
					if (_instance == null)
					{
						GameObject singleton = new GameObject();
						_instance = singleton.AddComponent<CardUnlockController>();
						singleton.name = "(singleton) "+ typeof(CardUnlockController).ToString();
						
						DontDestroyOnLoad(singleton);
						
						Debug.Log("[Singleton] An instance of " + typeof(CardUnlockController) + 
						          " is needed in the scene, so '" + singleton +
						          "' was created with DontDestroyOnLoad.");
					}
					else {
						DontDestroyOnLoad(_instance.gameObject);
					}
				}
				
				return _instance;
			}
		}
	}
	
	public void init(){
		
	}

	public void OnDestroy() {
		applicationIsQuitting = true;
	}
	
	#endregion
	
	// Use this for initialization
	void Start () {
		
	}

	public CardUnlock getCardUnlock(int ID){
		// Returns null when no unlock has the ID.
		return cardUnlocks.Where(cs => cs.ID==ID).FirstOrDefault();
	}
	
	
	public CardUnlock getUsersActiveCard(){
		if(!UserProfile.Instance.isLoaded){
			UserProfile.Instance.loadProfile();
		}
		
		// Reads the unlocked flags as they stand; only getCardUnlocks applies the profile's
		// unlocked IDs.
		return cardUnlocks.Where(cs => cs.ID==UserProfile.Instance.activeCardID).FirstOrDefault();
	}
	
	public List<CardUnlock> getCardUnlocks(){
		if (!UserProfile.Instance.isLoaded){
			UserProfile.Instance.loadProfile();
		}
		
		List<int> IDs = UserProfile.Instance.CardUnlockIDs;
		foreach (CardUnlock cardUnlock in cardUnlocks) {
			
			// Scans every profile ID for every unlock; a duplicate ID just sets the flag again.
			for(int i=0;i<IDs.Count;i++){
				if(IDs[i] == cardUnlock.ID){
					// Flags are only set to true here, and the same list objects are returned, so
					// callers share these flags.
					cardUnlock.unlocked = true;
				}
			}
			
			
		}

		return cardUnlocks;
	}

	// Update is called once per frame
	void Update () {
		
	}
}
