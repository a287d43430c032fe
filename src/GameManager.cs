/*
 * Loads scenes by name for each game mode, its end screen and the main menu; starting a mode first
 * resets ScoreManager's static score for that mode.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void LoadClassicMode() {
		ScoreManager.StartNewScore(GameMode.Classic);
		Application.LoadLevel("ClassicMode");
	}

	public void LoadArcadeMode() {
		ScoreManager.StartNewScore(GameMode.Arcade);
		Application.LoadLevel("ArcadeMode");
	}

	public void LoadTimeTrialMode() {
		ScoreManager.StartNewScore(GameMode.TimeTrial);
		Application.LoadLevel("TimeTrialMode");
	}

	/// <summary>
	/// Static so ScoreManager can call the end-screen loaders without holding a GameManager.
	/// </summary>
	public static void LoadClassicModeEnd() {
		Application.LoadLevel("ClassicModeEnd");
	}

	public static void LoadArcadeModeEnd() {
		Application.LoadLevel("ArcadeModeEnd");
	}

	public static void LoadTimeTrialModeEnd() {
		Application.LoadLevel("TimeTrialModeEnd");
	}

	public void LoadMainMenu() {
		Application.LoadLevel("MainMenu");
	}
}
