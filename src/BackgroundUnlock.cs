/*
 * Serializable record of one background: sprite, price, unlock and active flags.
 */
using UnityEngine;

[System.Serializable]
public class BackgroundUnlock
{
    public int ID;
    public string name;
    public Sprite background;

    public bool unlocked;
    public int price;
    public bool activeBackground;
}
