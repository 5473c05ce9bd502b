/*
 * Builds one item view per background entry under a viewport and rebuilds the whole list each time
 * the user profile raises its change event. The subscription starts in Start and ends in
 * OnDestroy.
 */
using UnityEngine;

public class BackgroundUnlockControllerView : MonoBehaviour
{

    public GameObject backgroundItemPrefab;
    public GameObject itemViewport;

    void Start()
    {
        bindList();
        UserProfile.OnProfileChange += HandleProfileChange;
    }


    private void OnDestroy()
    {
        UserProfile.OnProfileChange -= HandleProfileChange;
    }


    private void HandleProfileChange()
    {
        bindList();
    }


    // Update is called once per frame
    void Update()
    {

    }


    public void updateAllBackgrounds()
    {
        // Rebinds the existing item views in place, looking each up by its current entry's ID; it
        // does not re-read the profile's unlocked IDs.
        BackgroundUnlockItem[] items = itemViewport.GetComponentsInChildren<BackgroundUnlockItem>();

        foreach (BackgroundUnlockItem item in items)
        {
            item.bind(BackgroundUnlockController.Instance.getBackgroundLock(item.backgroundUnlock.ID));
        }
    }

    public void bindList()
    {

        if (!UserProfile.Instance.isLoaded)
        {
            UserProfile.Instance.loadProfile();
        }

        BackgroundUnlockItem[] items = itemViewport.GetComponentsInChildren<BackgroundUnlockItem>();
        for (int i = 0; i < items.Length; i++)
        {
            // Destroyed immediately rather than at frame end, so old items are gone before the new
            // ones are added.
            DestroyImmediate(items[i].gameObject);
        }

        foreach (BackgroundUnlock item in BackgroundUnlockController.Instance.getBackgroundUnlocks())
        {

            GameObject obj = Instantiate(backgroundItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            obj.transform.SetParent(itemViewport.transform);
            // SetParent keeps the world transform by default, so local scale is reset to 1 under
            // the viewport.
            obj.transform.localScale = new Vector3(1, 1, 1);
            BackgroundUnlockItem backgroundItem = obj.GetComponent<BackgroundUnlockItem>();
            backgroundItem.bind(item);
        }
    }
}
