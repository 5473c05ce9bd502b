using UnityEngine;
using UnityEngine.UI;

public class FinalStep : TutorialStep {

	public Image background;

	// Use this for initialization
	void Start () {
		base.Start ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void fadeInBackground(){
		background.gameObject.SetActive (true);
		
		// Fades the overlay to 70% opacity over one second.
		LeanTween.alpha(background.GetComponent<RectTransform>(),.7f,1f);
	}

	public void OnAnimationStarted(){
		fadeInBackground ();
	}

}
