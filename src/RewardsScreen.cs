/*
 * Rewards panel: showPanel activates the object and plays the background's EasyTween, closing
 * plays the same tween again, and the achievements button opens the platform overlay.
 */
using UnityEngine;
using Soomla;

public class RewardsScreen : MonoBehaviour {

	public GameObject background;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	
	}

	public void OnAchievementsClicked(){
		Trollpants.CloudOnce.Cloud.Achievements.ShowOverlay();
	}

	public void showPanel(){
		gameObject.SetActive(true);
		background.GetComponent<EasyTween>().OpenCloseObjectAnimation();
	}
	
	public void onCloseClicked(){
		background.GetComponent<EasyTween>().OpenCloseObjectAnimation();
	}
	
	public void DestroyPanel(){
	}

}
