/*
 * Builds and refreshes the card rows inside itemViewport. bindList, run on Start and on every
 * profile change, destroys all existing CardUnlockItem rows and instantiates and binds one prefab
 * per unlock from CardUnlockController. updateAllCards keeps the rows and rebinds each to the
 * unlock with its current ID, which is how a tapped card moves the active marker.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeckUnlockControllerView : MonoBehaviour {

	public GameObject cardItemPrefab;
	public GameObject itemViewport;

	// Use this for initialization
	void Start () {
		this.bindList ();
		UserProfile.OnProfileChange += HandleProfileChange;
	}

	void OnDestroy(){
		UserProfile.OnProfileChange -= HandleProfileChange;
	}
		
	void HandleProfileChange ()
	{
		bindList ();
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void updateAllCards(){
		CardUnlockItem[] items = itemViewport.GetComponentsInChildren<CardUnlockItem> ();

		foreach (CardUnlockItem item in items) {
			item.bind (CardUnlockController.Instance.getCardUnlock (item.cardUnlock.ID));
		}
	}

	public void bindList(){
		if (!UserProfile.Instance.isLoaded)
						UserProfile.Instance.loadProfile ();
				
				
				
				CardUnlockItem[] items = itemViewport.GetComponentsInChildren<CardUnlockItem> ();
				for (int i=0; i <items.Length; i++) {
						// DestroyImmediate removes the old rows at once, so they are gone before
						// the new rows are added.
						GameObject.DestroyImmediate (items[i].gameObject);
				}
				
				List<CardUnlock> cardUnlocks = CardUnlockController.Instance.getCardUnlocks ();
		
		
				foreach (CardUnlock cardUnlock in cardUnlocks) {
		
						GameObject obj = GameObject.Instantiate (cardItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
						obj.transform.SetParent (itemViewport.transform);
						
						// SetParent keeps world scale by default, so the local scale is forced
						// back to one.
						obj.transform.localScale = new Vector3 (1f, 1f, 1f);
						
						
						CardUnlockItem cardItem = obj.GetComponent<CardUnlockItem> ();
						cardItem.bind (cardUnlock);
				}
	}

}
