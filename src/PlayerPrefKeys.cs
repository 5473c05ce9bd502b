/*
 * Holds the key strings under which UserProfile stores its saved values, with Scope passed
 * alongside each key; changing any value leaves data saved under the old string unread.
 */
using UnityEngine;

public class PlayerPrefKeys {
	public static string Scope = "default";
	public static string Deck_Ids = "deckIds";
	public static string Background_Ids = "backgroundIds";
	public static string Wins = "wins";
	public static string Points = "points";
	public static string Coins = "coins";
	public static string ActiveCardID = "activeCardID";
	public static string ActiveBackgroundID = "activeBackroundID";
	public static string Mute_SFX = "Mute_SFX";
	public static string Mute_Music= "Mute_Music";
	public static string Games_Since_Ad = "Games_Since_Ad";
	public static string First_Game = "First_Game";
}
