/*
 * Tutorial step that hides itself at start, plays its tween when shown or hidden, and asks the
 * enclosing TutorialController to advance past it.
 */
using UnityEngine;

public class TutorialStep : MonoBehaviour {

	public EasyTween tween;
	private bool isActive;
	// Use this for initialization
	public virtual void Start () {
		gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void goToNextStep() {
		// Searches this object and its ancestors for the controller and passes this step, so the
		// step must sit under one.
		GetComponentInParent<TutorialController> ().goToNextStep (this);
	}

	public void showStep() {
		tween.OpenCloseObjectAnimation ();
		OnStepShown ();
	}

	public void hideStep() {
		// Calls the same tween method as showStep.
		tween.OpenCloseObjectAnimation ();
	}

	public void OnStepAnimatedOut() {
		gameObject.SetActive (false);
	}

	protected virtual void OnStepShown() {

	}
}
