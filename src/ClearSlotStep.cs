using UnityEngine;

public class ClearSlotStep : TutorialStep {

	// Use this for initialization
	void Start () {
		CardDropSlot.OnSlotCleared += HandleSlotCleared;
		base.Start ();
	}
	
	void OnDestroy(){
		CardDropSlot.OnSlotCleared -= HandleSlotCleared;
	}

	/// <summary>
	/// Any cleared slot advances the tutorial.
	/// </summary>
	void HandleSlotCleared (CardDropSlot slot)
	{
		goToNextStep ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
