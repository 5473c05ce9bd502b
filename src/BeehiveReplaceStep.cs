/*
 * Tutorial step shown in two stages: step1 stays visible until flipToStep2 hides the click area,
 * releases the tutorial pause on each listed slot and swaps to step2. It also plays its EasyTween
 * animation whenever any slot holds more than two items.
 */
using UnityEngine;

public class BeehiveReplaceStep : TutorialStep {
	
	public CardDropSlot[] slots;
	
	public GameObject step1;
	public GameObject step2;
	
	public GameObject clickArea;
	
	private int step;
	
	// Use this for initialization
	void Start () {
		step1.SetActive(true);
		step2.SetActive(false);
		
		// The event is static, so the handler is removed again in OnDestroy.
		CardDropSlot.OnItemPlaced += HandleItemPlaced;
		
		base.Start ();
	}

	void OnDestroy(){
		CardDropSlot.OnItemPlaced -= HandleItemPlaced;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void HandleItemPlaced (CardDropSlot slot)
	{
		if(slot.occupiedCount > 2){
			
			GetComponent<EasyTween>().OpenCloseObjectAnimation();
		}
	}
	
	public void flipToStep2(){
		clickArea.SetActive(false);
		foreach(CardDropSlot slot in slots){
			slot.setTutorialPause(false);
			slot.fixTutorialPause();
		}
		
		step1.SetActive(false);
		step2.SetActive(true);
	}
	
	
}
