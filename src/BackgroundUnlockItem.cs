/*
 * Shows one background in a selection list and handles taps on it. bind copies a BackgroundUnlock
 * into the row: a locked background shows its price, tinted by whether the player's coins cover
 * it, and an unlocked one whose ID matches the profile's activeBackgroundID shows the active
 * marker. A tap on an unlocked background makes it active, saves the profile and rebinds every
 * sibling row through the parent BackgroundUnlockControllerView. A tap on an affordable locked one
 * opens a confirmation panel whose Yes handler passes the price and ID to the profile's coin
 * purchase.
 */
using UnityEngine;
using Soomla;
using UnityEngine.UI;

public class BackgroundUnlockItem : MonoBehaviour {

	public delegate void ActiveBackgroundChanged();
	public static event ActiveBackgroundChanged OnActiveBackgroundChanged;

	public BackgroundUnlock backgroundUnlock;

	public Image i_background;
	public GameObject lockedGO;
	public GameObject activeGO;
	public Color purchaseableColor;
	public Color lockedColor;
	public Text t_purchaseCost;
	/// <summary>
	/// Decides whether a tap on a locked row opens the confirmation; bind sets it to true when the
	/// coins cover the price.
	/// </summary>
	private bool purchaseable=false;
	public Text t_purchaseConfirmation;
	public GameObject purchaseConfirmationGO;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Marks that bind has run once, so the background sprite is assigned only on the first call.
	/// </summary>
	private bool bound = false;

	public void bind(BackgroundUnlock bu){		
		// Every bind hides the confirmation panel, so a rebind closes any open prompt.
		purchaseConfirmationGO.SetActive (false);
		this.backgroundUnlock = bu;
		if (!bound) {
			this.i_background.sprite = backgroundUnlock.background;
		}
		
		// Both markers are cleared first, so a locked row shows lockedGO, the active unlocked row
		// shows activeGO, and other unlocked rows show neither.
		lockedGO.SetActive(false);
		activeGO.SetActive(false);
		
		if (!backgroundUnlock.unlocked) {
			
			lockedGO.SetActive(true);
			
			// Example: 120 coins against a price of 100 makes the row purchaseable and the price
			// uses purchaseableColor; with 80 coins the price uses lockedColor.
			if(UserProfile.Instance.coins >= backgroundUnlock.price){
				purchaseable =true;
			}
			
			t_purchaseCost.text = backgroundUnlock.price+"";
			if(purchaseable){
				t_purchaseCost.color = this.purchaseableColor;
			}else{
				t_purchaseCost.color = this.lockedColor;
			}
			
		} else if(UserProfile.Instance.activeBackgroundID == backgroundUnlock.ID){
			activeGO.SetActive (true);
			
		}
		
		bound = true;
	}
	
	public void OnBackgroundClicked(){
		if(backgroundUnlock.unlocked){
			UserProfile.Instance.activeBackgroundID = backgroundUnlock.ID;
			UserProfile.Instance.SaveUserProfile();
			// Rebinding all rows moves the active marker from the old background to this one.
			this.GetComponentInParent<BackgroundUnlockControllerView>().updateAllBackgrounds();
		} else if(purchaseable){
			this.showPurchaseConfirmation();
		} else {
			Debug.Log ("ask for cash");
		}
	}
	
	public void showPurchaseConfirmation(){
		purchaseConfirmationGO.SetActive (true);
		t_purchaseConfirmation.text = "Are you sure you want to purchase for "+this.backgroundUnlock.price+" coins?";
	}
	
	public void OnCoinPurchaseNo(){
		purchaseConfirmationGO.SetActive (false);
	}
	
	public void OnCoinPurchaseYes(){
		// Coins are checked again because the balance may have changed since bind; with too few
		// coins Yes does nothing and the panel stays open.
		if (UserProfile.Instance.coins >= this.backgroundUnlock.price) {
			UserProfile.Instance.completeCoinBackgroundPurchase(this.backgroundUnlock.price,this.backgroundUnlock.ID);
			
		}
		
	}

}
