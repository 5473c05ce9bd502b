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

	/// <summary>
	/// Rebinds existing items in place using the controller's entries, without recreating them.
	/// </summary>
	public void updateAllCards(){
		CardUnlockItem[] spriteItems = itemViewport.GetComponentsInChildren<CardUnlockItem> ();

		foreach (CardUnlockItem item in spriteItems) {
			item.bind (CardUnlockController.Instance.getCardUnlock (item.cardUnlock.ID));
		}
	}

	/// <summary>
	/// Rebuilds from scratch; DestroyImmediate removes old children now so the same-frame rebuild
	/// does not find them.
	/// </summary>
	public void bindList(){
		if (!UserProfile.Instance.isLoaded)
						UserProfile.Instance.loadProfile ();
				
				
				
				CardUnlockItem[] spriteItems = itemViewport.GetComponentsInChildren<CardUnlockItem> ();
				for (int i=0; i <spriteItems.Length; i++) {
						GameObject.DestroyImmediate (spriteItems[i].gameObject);
				}
				
				List<CardUnlock> sLst = CardUnlockController.Instance.getCardUnlocks ();
		
		
				foreach (CardUnlock ss in sLst) {
		
						GameObject newWord = GameObject.Instantiate (cardItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
						newWord.transform.SetParent (itemViewport.transform);
						
						// Reset scale after reparenting, since SetParent keeps world scale by
						// default.
						newWord.transform.localScale = new Vector3 (1f, 1f, 1f);
						
						
						CardUnlockItem siew = newWord.GetComponent<CardUnlockItem> ();
						siew.bind (ss);
				}
	}

}
