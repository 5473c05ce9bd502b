/*
 * Serves the scene's list of background entries through a lazily found or created singleton, and
 * merges the user profile's unlocked IDs into those entries on request. Each lookup that depends
 * on the profile loads it first if it is not loaded, so callers need no set-up order. Lookups
 * match by ID, the first match wins, and null comes back when nothing matches.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;


public class BackgroundUnlockController : MonoBehaviour
{

    /// <summary>
    /// Entries are shared objects: getBackgroundUnlocks sets their unlocked flags in place and
    /// returns this same list, so every caller sees the change.
    /// </summary>
    public List<BackgroundUnlock> backgroundUnlocks;

    private static object _lock = new object();
    private static BackgroundUnlockController _instance;
    static bool applicationIsQuitting = false;

    public static BackgroundUnlockController Instance
    {

        get
        {

            // Looks for an existing controller first. If the scene has more than one, it logs an
            // error and returns the found one without marking it persistent. If there is none, it
            // builds one on a new GameObject; otherwise it keeps the found one across scene loads.
            lock (_lock)
            {
                if (_instance == null)
                {

                    _instance = (BackgroundUnlockController)FindObjectOfType(typeof(BackgroundUnlockController));

                    //idealy it should never happen, but it does, once if player open and close scene.If not _instance - there will be a lot of errors.
                    if (FindObjectsOfType(typeof(BackgroundUnlockController)).Length > 1)
                    {
                        Debug.LogError("[Singleton] Something went really wrong " +
                                       " - there should never be more than 1 singleton!" +
                                       " Reopening the scene might fix it.");
                        return _instance;
                    }

                    if (_instance == null)
                    {
                        GameObject singleton = new GameObject();
                        _instance = singleton.AddComponent<BackgroundUnlockController>();
                        singleton.name = "(singleton) " + typeof(BackgroundUnlockController).ToString();

                        DontDestroyOnLoad(singleton);

                        Debug.Log("[Singleton] An instance of " + typeof(BackgroundUnlockController) +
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
    }


    // Start is called before the first frame update
    void Start()
    {

    }

    public BackgroundUnlock getBackgroundLock(int ID)
    {
        // Returns null when no entry has the ID; with duplicate IDs the first in list order wins.
        return backgroundUnlocks.Where(cs => cs.ID == ID).FirstOrDefault();
    }

    public void init()
    {

    }


    public BackgroundUnlock getUsersActiveBackground()
    {
        if (!UserProfile.Instance.isLoaded)
        {
            UserProfile.Instance.loadProfile();
        }

        return backgroundUnlocks.Where(cs => cs.ID == UserProfile.Instance.activeBackgroundID).FirstOrDefault();
    }

    public List<BackgroundUnlock> getBackgroundUnlocks()
    {
        if (!UserProfile.Instance.isLoaded)
        {
            UserProfile.Instance.loadProfile();
        }

        List<int> unlocked = UserProfile.Instance.BackgroundUnlockIDs;

        // Only ever sets unlocked to true, so a flag set by an earlier call stays true even if the
        // ID later leaves the profile's list.
        foreach (BackgroundUnlock lockable in backgroundUnlocks)
        {
            for (int i = 0; i < unlocked.Count; i++)
            {
                if (unlocked[i] == lockable.ID)
                {
                    lockable.unlocked = true;
                }
            }
        }

        return backgroundUnlocks;

    }


    // Update is called once per frame
    void Update()
    {

    }



}
