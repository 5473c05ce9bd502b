using UnityEngine;

public class ScreenshotGrabber : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Q saves a screenshot into the data folder, overwriting the previous one.
		if(Input.GetKeyDown(KeyCode.Q)){
			string fileName = Application.dataPath+"/Screenshot.png";
			Application.CaptureScreenshot(fileName);
			Debug.Log("Screenshot taken");
		}
	}

}
