/*
 * Tutorial step for the working card and deck: step1 shows with the working card blocked and the
 * deck open, and goToStep2 swaps to step2 and unblocks the working card. Drawing cards blocks the
 * deck and advances the tutorial.
 */
using UnityEngine;

public class WorkingDeckStep : TutorialStep {
	
	public GameObject step1;
	public GameObject step2;
	
	public GameObject workingCardBlocker;
	public GameObject deckBlocker;
	
	public GameObject clickArea;
	
	// Use this for initialization
	void Start () {
		step1.SetActive(true);
		step2.SetActive(false);
		
		deckBlocker.SetActive (false);
		workingCardBlocker.SetActive (true);
		
		// The event is static, so the handler is removed in OnDestroy.
		DeckHolder.OnDrawCards += HandleOnDrawCards;
		
		base.Start ();
	}
	
	public void OnDestroy(){
		DeckHolder.OnDrawCards -= HandleOnDrawCards;
	}

	// Update is called once per frame
	void Update () {
		
	}
	
	public void goToStep2(){
		clickArea.SetActive(false);
		
		step1.SetActive(false);
		step2.SetActive(true);
		
		workingCardBlocker.SetActive (false);
		
	}
	
	
	private void HandleOnDrawCards ()
	{
		deckBlocker.SetActive (true);
		goToNextStep ();
	}
}
