/*
 * Shows the player's points, wins and coins, loading the profile if needed, and rewrites them on
 * Start and on each profile change event.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockStatsPanel : MonoBehaviour {

	public Text t_points;
	
	public Text t_wins;
	
	public Text t_coints;

	void Start () {

		// Subscribed before the first bind and removed in OnDestroy, since the event is static.
		UserProfile.OnProfileChange += HandleProfileChange;
		bindData ();
	}

	void OnDestroy(){
		UserProfile.OnProfileChange -= HandleProfileChange;
	}

		void HandleProfileChange ()
		{
				this.bindData ();
		}

		// Update is called once per frame
		void Update () {
		
		}

		private void bindData(){
				if (!UserProfile.Instance.isLoaded) {
						UserProfile.Instance.loadProfile ();
				}
		
				this.t_points.text = UserProfile.Instance.points + "";
				this.t_wins.text = UserProfile.Instance.wins + "";
				this.t_coints.text = UserProfile.Instance.coins + "";

		}
}
