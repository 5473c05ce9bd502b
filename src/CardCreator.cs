/*
 * Binds a list of card views to a four-suit layout at start, and saves a screenshot into the data
 * folder when Q is pressed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardCreator : MonoBehaviour {
    public List<CreatorCard_One> cards =new List<CreatorCard_One>();
    public Sprite heartSprite,spadeSprite,clubSprite,diamondSprite;
    public Color redColor, blackColor;
	void Start () {
        updateCards();
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Q))
        {
            string path = Application.dataPath+ "/Screenshot.png";
            Debug.Log("path = "+path);
            Application.CaptureScreenshot(path);
            Debug.Log("Screenshot taken");
        }
	}
    /// <summary>
    /// List position picks the suit in blocks of 13: index 14 gets the spade sprite in black and
    /// shows rank 14 % 13 = 1, which is "2". Cards past index 51 are left unbound.
    /// </summary>
    void updateCards()
    {
        int num = 0;
        foreach(CreatorCard_One card in cards)
        {
            if(num<13)
            { card.bindCard(num, heartSprite, redColor); }
            else if(num <26)
            { card.bindCard(num, spadeSprite, blackColor); }
            else if (num < 39)
            { card.bindCard(num, clubSprite, blackColor); }
            else if (num < 52)
            { card.bindCard(num, diamondSprite, redColor); }


            num++;



        }
    }
}
