/*
 * Shows one card design in the deck list, animates it flipping between its back and a face from
 * its spritesheet, and handles taps. bind marks the row locked with a price coloured by
 * affordability, or active when it matches the profile's activeCardID. A tap on an unlocked card
 * makes it active, saves the profile and rebinds all rows through the parent
 * DeckUnlockControllerView. A tap on an affordable locked card opens a confirmation whose Yes
 * handler sets the card active and completes the coin purchase.
 */
using UnityEngine;
using Soomla;
using UnityEngine.UI;

public class CardUnlockItem : MonoBehaviour {

	public delegate void ActiveCardChanged();
	public static event ActiveCardChanged OnActiveCardChanged;

	public CardUnlock cardUnlock;

	public Image i_sprites;
	public GameObject lockedGO;
	public GameObject activeGO;
	public Sprite backSprite;
	public Sprite frontSprite;

	private bool purchaseable = false;
	public Color purchaseableColor;
	public Color lockedColor;
	public Text t_purchaseConfirmation;
	public GameObject purchaseConfirmationGO;
	
	// Use this for initialization
	void Start () {
		flip ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Only the first bind sets the sprite to cardBack; after that the flip loop swaps the sprite.
	/// </summary>
	private bool bound = false;

	public Text t_purchaseCost;

	public void bind(CardUnlock cu){		
		// Every bind hides the confirmation panel, so a rebind closes any open prompt.
		purchaseConfirmationGO.SetActive (false);
		this.cardUnlock = cu;
		if (!bound) {
			this.i_sprites.sprite = this.cardUnlock.cardBack;
		}
		
		lockedGO.SetActive(false);
		activeGO.SetActive(false);
		
		if (!cardUnlock.unlocked) {
			
			// Example: 50 coins against a price of 40 makes the card purchaseable and tints the
			// price with purchaseableColor; 30 coins tints it with lockedColor.
			if(UserProfile.Instance.coins >= this.cardUnlock.price){
				purchaseable =true;
			}
			lockedGO.SetActive(true);
			t_purchaseCost.text = this.cardUnlock.price+"";
			if(purchaseable){
				t_purchaseCost.color = this.purchaseableColor;
			}else{
				t_purchaseCost.color = this.lockedColor;
			}
			
		} else if(UserProfile.Instance.activeCardID == cardUnlock.ID){
			activeGO.SetActive (true);
			
		}
		
		bound = true;
	}
	
	public void OnCardClicked(){
		if(cardUnlock.unlocked){
			UserProfile.Instance.activeCardID = cardUnlock.ID;
			UserProfile.Instance.SaveUserProfile();
			this.GetComponentInParent<DeckUnlockControllerView>().updateAllCards();
		} else if(purchaseable){
			this.showPurchaseConfirmation();
		} else {
			Debug.Log ("ask for cash");
		}
	}

	public void showPurchaseConfirmation(){
		purchaseConfirmationGO.SetActive (true);
		t_purchaseConfirmation.text = "Are you sure you want to purchase for "+this.cardUnlock.price+" coins?";
	}

	public void OnCoinPurchaseNo(){
		purchaseConfirmationGO.SetActive (false);
	}

	public void OnCoinPurchaseYes(){
		if (UserProfile.Instance.coins >= this.cardUnlock.price) {
			// The card is set active before the purchase call, so after Yes it is both bought and
			// selected.
			UserProfile.Instance.SetActiveCard(this.cardUnlock.ID);
			UserProfile.Instance.completeCoinCardPurchase(this.cardUnlock.price,this.cardUnlock.ID);
		
		}

	}


	public LeanTweenType tweenType;
	
	/// <summary>
	/// Rotates to 90 degrees over three seconds, where the image is edge-on, swaps to the face at
	/// IndexToShow, rotates on to 270 where it is edge-on again, swaps back to cardBack and starts
	/// over. Started from Start, so cardUnlock must already be bound by then.
	/// </summary>
	private void flip(){
		LeanTween.rotateY(this.i_sprites.gameObject, 90f, 3.0f).setEase(tweenType).setOnComplete (()=>{
			this.i_sprites.sprite = this.cardUnlock.cardSpritesheet[this.cardUnlock.IndexToShow];
			LeanTween.rotateY(this.i_sprites.gameObject, 270f, 3.0f).setEase(tweenType).setOnComplete(()=>{
				this.i_sprites.sprite = this.cardUnlock.cardBack;
				flip();
			});
		});
	}

}
