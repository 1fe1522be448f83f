/*
 * Shows a randomly chosen opponent sprite at its native size when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpponentSelect : MonoBehaviour {

	public Sprite[] selectedOpponent;
	public Image lastSprite;
	// Use this for initialization
	void Start () {
		// Random.Range with int arguments excludes the upper bound, so the index stays within the
		// array.
		int randomNumber=Random.Range (0,selectedOpponent.Length);
		lastSprite.sprite = selectedOpponent [randomNumber];
		lastSprite.SetNativeSize ();
	
	}

}
