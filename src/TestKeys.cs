/*
 * Debug shortcuts: each frame, pressing W forces a win on the GameController and the
 * completed-cards controller, and L forces a loss.
 */
using UnityEngine;

public class TestKeys : MonoBehaviour {
	public static KeyCode GAME_WIN = KeyCode.W;	
	public static KeyCode GAME_LOSE = KeyCode.L;	
	public GameController gameController;
	/// <summary>
	/// Start looks up only gameController, so this must be assigned in the inspector before W is
	/// pressed.
	/// </summary>
	public CompletedController completedCards;
	// Use this for initialization
	void Start () {
		gameController = FindObjectOfType<GameController> ();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(GAME_WIN))
		{
			GameWin();
		}
		if(Input.GetKeyDown(GAME_LOSE))
		{
			GameLose();
		}
	}

	public void GameWin(){
		gameController.OnGameWon();
		completedCards.GameWon();
	}
	public void GameLose(){
		gameController.gameLost();
	}
}
