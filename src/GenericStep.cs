using UnityEngine;

public class GenericStep : TutorialStep {

	private TutorialController tutController;
	
	// Use this for initialization
	void Start () {
		base.Start ();
	}

	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Advances after the given delay in seconds.
	/// </summary>
	public void OnAnimatedInDelayExit(float delay){
		Invoke("doAnimateOut",delay);
	}
	
	private void doAnimateOut(){
		goToNextStep ();
	}

	
}
