/*
 * First tutorial step on dragging: it pauses every assigned card slot for the tutorial, fades its
 * background out when shown, and asks the parent TutorialController to advance once any slot holds
 * more than one item.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstDragStep : TutorialStep {

	public Image background;
	public CardDropSlot[] cardSlots;
	public TutorialController tController;

	// Use this for initialization
	void Start () {
		base.Start ();
	}

	/// <summary>
	/// Awake runs before any Start, so the slots are paused and the handler attached before the
	/// tutorial begins.
	/// </summary>
	void Awake(){
		CardDropSlot.OnItemPlaced += HandleItemPlaced;
		foreach (CardDropSlot slot in cardSlots){
			slot.setTutorialPause(true);
		}
	}
	
	void OnDestroy(){
		CardDropSlot.OnItemPlaced -= HandleItemPlaced;

	}

	void HandleItemPlaced (CardDropSlot slot)
	{
		if (slot.occupiedCount > 1) {
			// The controller ignores this unless this step is the current one, so placements
			// during other steps do nothing.
			GetComponentInParent<TutorialController>().goToNextStep(this);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	private void fadeOutBackground(){
		// After the one-second fade the background is deactivated so it no longer covers the
		// scene.
		LeanTween.alpha(background.GetComponent<RectTransform>(),0f,1f).setOnComplete(this.turnOffBackground);
	}
	private void turnOffBackground(){
		background.gameObject.SetActive(false);
	}
	
	protected override void OnStepShown (){
		fadeOutBackground();

	}
}
