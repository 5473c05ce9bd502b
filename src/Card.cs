using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One playing card: its suit, value and face sprite; it shows its face or the active deck's
/// back and moves within its parent through LeanTween.
/// </summary>
public class Card : MonoBehaviour {

	public enum SUITS { CLUB, SPADE, HEART, DIAMOND };

	public SUITS suit;
	public Sprite sprite;
	public int cardValue;

	void Awake () {
		showCardBack();
	}

	/// <summary>
	/// Moves to a local position in the parent over time, or at once when instant; showFace turns
	/// the card face up, otherwise the face is left as it is.
	/// </summary>
	public void sendToPosition(Vector3 position, bool instant, bool showFace = false, bool playFlip = false, float time = 0.5f){
		if(showFace){
			GetComponent<Image>().sprite = sprite;
		}
		if(playFlip){
			SFXManager.Instance.playFlip();
		}
		if(instant){
			transform.localPosition = position;
		} else {
			LeanTween.moveLocal(gameObject, position, time);
		}
	}

	public void showCardBack(){
		GetComponent<Image>().sprite = CardUnlockController.Instance.getUsersActiveCard().cardBack;
	}

	public void turnOnPhysics(){
		GetComponent<Rigidbody2D>().simulated = true;
	}

	public void turnOffPhysics(){
		GetComponent<Rigidbody2D>().simulated = false;
	}

	/// <summary>
	/// Pushes the card in a random direction while physics is on.
	/// </summary>
	public void MoveIt(){
		GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-500f, 500f), Random.Range(-500f, 500f)));
	}
}
