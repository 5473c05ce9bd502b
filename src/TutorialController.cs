/*
 * Runs the tutorial as an ordered array of steps, keeping the index of the shown one; currentStep
 * starts at -1 so the first showNextStep shows step 0. Advancing hides the current step and shows
 * the next, and running past the last step or skipping starts the game.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialController : MonoBehaviour{

	public TutorialStep[] steps;
	private int currentStep = -1;
	public List<int> stackedOrder;
	public DeckHolder deckHolder;

	// Use this for initialization
	void Start () {

	}

	public void createStackedDeck(){
		deckHolder.shuffleForTutorial (this.stackedOrder);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void goToNextStep (TutorialStep sender){
		// Only the step now shown may advance; requests from any other step are ignored.
		if (steps[currentStep] != sender)
			return;
			
		this.hideCurrentStep ();
		this.showNextStep ();
	}
	
	public void goToStep(int step){
		this.hideCurrentStep ();
		// showNextStep increments first, so goToStep(n) shows the step after n: goToStep(2) shows
		// steps[3].
		currentStep = step;
		this.showNextStep ();
	}
	
	private void hideCurrentStep(){
		steps [currentStep].hideStep ();
	}

	public void showNextStep (){
		currentStep ++;
		
		if (currentStep < steps.Length) {
			steps [currentStep].gameObject.SetActive (true);
			steps [currentStep].showStep ();
		} else {
			//end of exercise go to game scene.
			UserProfile.Instance.StartGame();
		}
		
	}
	
	
	public void OnSkipTutorialClicked (){
		UserProfile.Instance.StartGame ();
	}
	
	
}
