/*
 * Plays the game's sound effects from assigned audio sources, some on direct calls and some in
 * response to drag, placement and invalid-drop events, and mutes them through an audio mixer
 * parameter. It is reached through a lazily found or created singleton. Start sets up the event
 * subscriptions and the initial mute state from the user profile, and OnDestroy removes the
 * subscriptions.
 */
using UnityEngine;
using UnityEngine.Audio;


public class SFXManager : MonoBehaviour
{
    public AudioSource pickup;
    public AudioSource snapIntoPlace;
    public AudioSource notValid;
    public AudioSource coinUnlocked, win, lose, pull3, shuffle, flip;

    public AudioMixer sfxMixer;

    /// <summary>
    /// Name of the mixer parameter that muteSFX sets; SetFloat has an effect only if the mixer
    /// exposes a parameter with this name.
    /// </summary>
    string volumeSetting = "SFXVolume";

    private static object _lock = new object();
    private static SFXManager _instance;
     static bool applicationIsQuitting = false;

    public static SFXManager Instance
    {

        get
        {

            // Same lookup as BackgroundUnlockController. With duplicates it logs and returns the
            // found instance without marking it persistent; with none it creates one on a new
            // GameObject kept across scene loads.
            lock (_lock)
            {
                if (_instance == null)
                {

                    _instance = (SFXManager)FindObjectOfType(typeof(SFXManager));

                    //idealy it should never happen, but it does, once if player open and close scene.If not _instance - there will be a lot of errors.
                    if (FindObjectsOfType(typeof(SFXManager)).Length > 1)
                    {
                        Debug.LogError("[Singleton] Something went really wrong " +
                                       " - there should never be more than 1 singleton!" +
                                       " Reopening the scene might fix it.");
                        return _instance;
                    }

                    if (_instance == null)
                    {
                        GameObject singleton = new GameObject();
                        _instance = singleton.AddComponent<SFXManager>();
                        singleton.name = "(singleton) " + typeof(SFXManager).ToString();

                        DontDestroyOnLoad(singleton);


                        Debug.Log("[Singleton] An instance of " + typeof(SFXManager) +
                             " is needed in the scene, so '" + singleton +
                             "' was created with DontDestroyOnLoad.");
                    }
                    else
                    {
                        DontDestroyOnLoad(_instance.gameObject);
                    }
                }
                return _instance;
            }

        }

    }

    public void OnDestroy()
    {
        applicationIsQuitting = true;
        DragAndDropItem.OnItemDragStartEvent -= HandleDragStart;
        CardDropSlot.OnItemPlaced -= HandleCardPlaced;
        CardDropSlot.OnDropInvalid -= HandleInvalidDrop;

    }




    // Start is called before the first frame update
    void Start()
    {
        DragAndDropItem.OnItemDragStartEvent += HandleDragStart;
        CardDropSlot.OnItemPlaced += HandleCardPlaced;
        CardDropSlot.OnDropInvalid += HandleInvalidDrop;


        // Applies the saved mute setting as soon as the manager starts.
        muteSFX(UserProfile.Instance.isSFXMuted());
    }

    public void muteSFX(bool value)
    {

        if (value)
        {
            // -100 when muted and 0 otherwise; there is no level between the two.
            sfxMixer.SetFloat(volumeSetting, -100);
        }
        else
        {
            sfxMixer.SetFloat(volumeSetting, 0);
        }

    }

    public void init()
    {

    }

    private void HandleInvalidDrop()
    {
        playNotValid();
    }

    private void HandleCardPlaced(CardDropSlot slot)
    {
        playSnapIntoPlace();
    }

    private void HandleDragStart(DragAndDropItem item)
    {
        playPickup();
    }


    // Update is called once per frame
    void Update()
    {

    }

    public void playPickup()
    {
        // AudioSource.Play restarts a source that is already playing, so rapid repeats cut the
        // previous sound short.
        pickup.Play();
    }

    public void playMenuButton()
    {
        // Reuses the pickup source, so menu clicks and card pickups share one sound.
        pickup.Play();
    }

    public void playSnapIntoPlace()
    {
        snapIntoPlace.Play();
    }

    public void playNotValid()
    {
        notValid.Play();
    }

    public void playPull3()
    {
        pull3.Play();
    }

    public void playShuffle()
    {
        shuffle.Play();
    }

    public void playFlip()
    {
        flip.Play();
    }

    public void playCoinUnlocked()
    {
        coinUnlocked.Play();
    }

    public void playWin()
    {
        win.Play();
    }

    public void playLose()
    {
        lose.Play();
    }


}
