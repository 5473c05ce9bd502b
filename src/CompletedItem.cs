/*
 * Shows one card value's completion as a colour change on an image and keeps the completed flag
 * that CompletedController counts.
 */
using UnityEngine;
using UnityEngine.UI;

public class CompletedItem : MonoBehaviour {

	public Color completedColor;
	public Color incompleteColor;
	public Image image;
	public bool completed;

	// Use this for initialization
	void Start () {
		setIncomplete();
	}
	
	public void setComplete(){
		image.color = completedColor;
		completed = true;
	}

	public void setIncomplete(){
		image.color = incompleteColor;
		completed = false;
	}	
}
