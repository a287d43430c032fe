/*
 * Copies ScoreManager's static values into UI text and life icons every frame; optional fields are
 * null-checked so one script serves scenes that lack some of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreUIManager : MonoBehaviour {

	public Text totalFruitSlicedScoreUI;
	public Text timeScoreUI;
	public Text TotalScoreUI;
	public Text numPearsUI;
	public Text numOrangeUI;
	public Text numAppleUI;

	public Image[] LifeImages;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		totalFruitSlicedScoreUI.text = string.Format("{0}", ScoreManager.FruitSlicedScore);


		if (ScoreManager.Ended) {
			// Once the game has ended, the time field shows the trap penalty instead: 3 traps show
			// -6.
			timeScoreUI.text = string.Format("-{0}", ScoreManager.NumberTrapsSliced*2);
		}
		else {
			timeScoreUI.text = string.Format("{0}", ScoreManager.TimeScore);

			if (ScoreManager.GameMode == GameMode.TimeTrial) {
				timeScoreUI.text = timeScoreUI.text + "s"; //add a second ticker after the score
			}
		}

		if (ScoreManager.GameMode == GameMode.TimeTrial) {
			if (TotalScoreUI != null) {
				// The time trial total is fruit minus two per trap, so 20 fruit and 3 traps give
				// 14; other modes add the time score.
				TotalScoreUI.text = (ScoreManager.FruitSlicedScore - (ScoreManager.NumberTrapsSliced * 2)).ToString();
			}
		}
		else {
			if (TotalScoreUI != null) {
				TotalScoreUI.text = (ScoreManager.FruitSlicedScore + ScoreManager.TimeScore).ToString();
			}
		}

		if (numPearsUI != null) {
			numPearsUI.text = ScoreManager.NumberPearsSliced.ToString();
		}
		if (numOrangeUI != null) {
			numOrangeUI.text = ScoreManager.NumberOrangesSliced.ToString();
		}
		if (numAppleUI != null) {
			numAppleUI.text = ScoreManager.NumberApplesSliced.ToString();
		}

		// Only classic mode shows life icons, one per remaining life starting from the first;
		// other counts leave the icons unchanged.
		if (ScoreManager.GameMode == GameMode.Classic) {
			switch (ScoreManager.LivesRemaining) {
				case 1:
					LifeImages[2].GetComponent<Image>().enabled = false;
					LifeImages[1].GetComponent<Image>().enabled = false;
					LifeImages[0].GetComponent<Image>().enabled = true;
					break;
				case 2:
					LifeImages[2].GetComponent<Image>().enabled = false;
					LifeImages[1].GetComponent<Image>().enabled = true;
					LifeImages[0].GetComponent<Image>().enabled = true;
					break;
				case 3:
					LifeImages[2].GetComponent<Image>().enabled = true;
					LifeImages[1].GetComponent<Image>().enabled = true;
					LifeImages[0].GetComponent<Image>().enabled = true;
					break;

				default: //if one gets out of hand somehow, for some reason
					break;
			}
		}



	}
}
