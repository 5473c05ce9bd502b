/*
 * Renders one card face by setting every suit image and rank label from a card index.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreatorCard_One : MonoBehaviour {

    public Text[] t_cardNumbers;
    public Image[] i_suitImages;

	void Start () {
	}

    /// <summary>
    /// The index is reduced mod 13, so 0 shows "A", 1 to 9 show number plus one (9 shows "10"), and
    /// 10 to 12 show J, Q and K.
    /// </summary>
    public void bindCard(int number,Sprite cSprite,Color fontColor)
    { number = number % 13;


        for (int i = 0; i < i_suitImages.Length; i++)
        {
            i_suitImages[i].sprite = cSprite;

        }

        for (int i = 0; i < t_cardNumbers.Length; i++)
        {
            t_cardNumbers[i].color = fontColor;

            if (number == 0)
            { t_cardNumbers[i].text = "A"; }

            if (number > 0 && number < 10)
            { t_cardNumbers[i].text = (number + 1).ToString(); }
            else if (number == 10)
            { t_cardNumbers[i].text = "J"; }
            else if (number == 11)
            { t_cardNumbers[i].text = "Q"; }
            else if (number == 12)
            { t_cardNumbers[i].text = "K"; }
        }

    }

}
