/*
 * Scene names that UserProfile passes to SceneManager to start a game.
 */
using UnityEngine;

public class SceneNames {
	public static string MAIN_GAME = "MainGame";
	public static string MAIN_MENU = "MainMenu";
	public static string TUTORIAL_BOUNCER = "TutorialBouncer";
}
