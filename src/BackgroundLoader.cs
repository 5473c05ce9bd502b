/*
 * On start, sets the image sprite to the background of the user's active unlock from
 * BackgroundUnlockController's singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundLoader : MonoBehaviour {

    public Image backgroundImage;
    public BackgroundUnlock bUnlock;
	void Start () {
        loadBackgroundImage();
	}
	
	void Update () {
		
	}
    void loadBackgroundImage()
    {  bUnlock= BackgroundUnlockController.Instance.getUsersActiveBackground();
       backgroundImage.sprite = bUnlock.background; }
}
