/*
 * Settings panel spawned from the menu or in game. Start schedules the open animation and sets the
 * sound toggles from the profile; init is called right after instantiation to show or hide the
 * main-menu and restart buttons. Toggle handlers store the mute state in the profile, closing
 * replays the background tween, and the scene buttons start the game, load the main menu or load
 * the game with the tutorial flag set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Soomla;
using UnityEngine.UI;

public class SettingsScreen : MonoBehaviour {

	public GameObject background;
	public bool inGame;
	public GameObject mainMenuGO;
	public GameObject restartGO;
	
	// Use this for initialization
	void Start () {
		Invoke("showPanel",.1f);
		Debug.Log ("starty called on Settings screen");
		bindAudio ();
	}

	public Toggle t_sfx;
	public Toggle t_music;
	
	private void bindAudio(){
		// A toggle reads on when sound is unmuted, so each is the inverse of the stored mute flag.
		this.t_sfx.isOn = !UserProfile.Instance.isSFXMuted ();
		this.t_music.isOn = !UserProfile.Instance.isMusicMuted ();
		Debug.Log ("sfxMuted = "+ UserProfile.Instance.isSFXMuted ());

	}
	

	// Update is called once per frame
	void Update () {
	
	}

	public void init(bool inGame){
		this.inGame = inGame;
		if (inGame) {
			mainMenuGO.SetActive (true);
			restartGO.SetActive (true);
		}  else {
			mainMenuGO.SetActive (false);
			restartGO.SetActive (false);
		}
	}

	public void showPanel(){
		background.GetComponent<EasyTween>().OpenCloseObjectAnimation();
	}

	public void OnSFXChanged(){
		SFXManager.Instance.playMenuButton ();
		// The profile is updated first and the sound manager is then given the stored value, so
		// both agree.
		UserProfile.Instance.muteSFX (!t_sfx.isOn);
		SFXManager.Instance.muteSFX (UserProfile.Instance.isSFXMuted());
	}

	public void OnMusicChanged(){
		SFXManager.Instance.playMenuButton ();
		UserProfile.Instance.muteMusic (!t_music.isOn);
	}

	public void onCloseClicked(){
		background.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		SFXManager.Instance.playMenuButton ();
	}

	public void DestroyPanel(){
		// Once destroyed, MainMenu's reference to this screen compares equal to null and it allows
		// a new one.
		Destroy (this.gameObject);
	}

	public void OnRestartGameClicked(){
		SFXManager.Instance.playMenuButton ();
		UserProfile.Instance.StartGame ();
	}

	public void OnTutorialClicked(){
		SFXManager.Instance.playMenuButton ();
		PlayerPrefs.SetInt ("doTutorial", 1);
		// Saved before loading, so the flag is already stored when the game scene starts.
		PlayerPrefs.Save ();
		SceneManager.LoadSceneAsync (SceneNames.MAIN_GAME);
	}

	public void OnMainMenuClicked(){
		SFXManager.Instance.playMenuButton ();
		SceneManager.LoadSceneAsync (SceneNames.MAIN_MENU);
	}

}
