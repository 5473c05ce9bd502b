/*
 * Opens the settings screen from its prefab, and restarts the game through the user profile after
 * a menu click sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using UnityEngine.UI.ProceduralImage;

public class MetaButtonsController : MonoBehaviour
{

    SettingsScreen settingsScreen;
    public GameObject settingsPrefab;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnSettingsButtonClicked()
    {
        // Unity's null check turns true again once the screen is destroyed, so a closed screen can
        // be reopened while an open one blocks duplicates.
        if (settingsScreen != null)
        {
            return;
        }

        GameObject obj = Instantiate(settingsPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        settingsScreen = obj.GetComponent<SettingsScreen>();
        settingsScreen.init(true);

    }

    public void RestartGame()
    {
        SFXManager.Instance.playMenuButton();
        UserProfile.Instance.StartGame();
    }

}
