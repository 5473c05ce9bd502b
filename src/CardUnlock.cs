/*
 * Serializable record for one card deck: its sprites, unlock state, price and active flag.
 */
using UnityEngine;

[System.Serializable]
public class CardUnlock  {

    public int ID;
    public string name;
    public int  IndexToShow;
    public Sprite[] cardSpritesheet;
    public Sprite cardBack;
    public bool unlocked;
    public int price;
    public bool activeDeck;
}
