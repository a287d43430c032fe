/*
 * Holds score, lives, slice counts and timing in static fields that the UI reads and spawned
 * objects write, with one persistent instance supplying the audio clips. StartNewScore must run
 * before play so that Update starts scoring. Update derives the time score or, in time trial,
 * counts down and ends the game.
 */
using System;
using UnityEngine;

public class ScoreManager : MonoBehaviour {

	public static int LivesRemaining;

	public static int FruitSlicedScore;
	public static double TimeScore;
	public static double ScorePerSecond = 12.5;

	public static DateTime StartedAt;
	public static DateTime EndedAt;
	public static DateTime ShouldEndAt;

	public static int NumberPearsSliced;
	public static int NumberOrangesSliced;
	public static int NumberApplesSliced;
	public static int NumberTrapsSliced;

	public static GameMode GameMode;

	public AudioClip LostALife;
	public AudioClip GainedALife;
	public AudioClip TimeTrialChilliSound;

	public static ScoreManager instance;

	/// <summary>
	/// Static copy of the instance's AudioSource, set in Start and used by the static life methods.
	/// </summary>
	private static AudioSource audioSource;

	public static bool Ended = true;


	void Awake() {
		if (instance != null && instance != this) {
			Destroy(gameObject);
			Debug.Log("Another score manager tried to load, but it was killed (as expected)");
		} else {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	// Use this for initialization
	void Start () {
		audioSource = gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		if (!Ended) {
			if (GameMode == GameMode.Classic || GameMode == GameMode.Arcade) {
				//grant point for time elapsed
				if (LivesRemaining > 0) { // stop incrementing score once game is over
					TimeSpan timeElapsed = DateTime.Now - StartedAt;

					// At 12.5 points per second, 10 seconds elapsed gives a time score of 125.
					TimeScore = Math.Round(timeElapsed.TotalSeconds * ScorePerSecond);
				}
			}
			else if (GameMode == GameMode.TimeTrial) {
				TimeSpan timeElapsed = DateTime.Now - ShouldEndAt;
				// Negative while time remains: 42.4 seconds left rounds to -42, which is shown as
				// 42.
				double timeElapsedSeconds = Math.Round(timeElapsed.TotalSeconds);

				if (timeElapsedSeconds >= 0) {
					// Setting Ended before loading the end scene stops this branch from running
					// again.
					Ended = true;
					GameManager.LoadTimeTrialModeEnd();
				}
				else {
					TimeScore = Math.Abs(timeElapsedSeconds); //make sure we aren't negative, trigger game ending if so
				}

				//if it goes positive, then end the game, if it goes negative, show that
			}
		}
	}

	public static void RemoveLife() {
		if (GameMode == GameMode.Classic || GameMode == GameMode.Arcade) {
			LivesRemaining--;
			// Reaching zero records the end time and loads the mode's end scene instead of playing
			// the lost-life sound.
			if (LivesRemaining <= 0) {
				EndedAt = DateTime.Now;

				if (GameMode == GameMode.Classic) {
					GameManager.LoadClassicModeEnd();
				} else if (GameMode == GameMode.Arcade) {
					GameManager.LoadArcadeModeEnd();
				}
			}
			else {
				audioSource.clip = instance.LostALife;
				audioSource.Play();
			}
		}
		else if (GameMode == GameMode.TimeTrial) {
			// Time trial takes no life here; it only plays the chilli sound.
			audioSource.clip = instance.TimeTrialChilliSound;
			audioSource.Play();
		}
	}

	public static void AddLife() {
		if (GameMode == GameMode.Classic) {
			// Only classic mode gains lives, capped at three.
			if (LivesRemaining < 3) {
				audioSource.clip = instance.GainedALife;
				audioSource.Play();
				LivesRemaining++;
			}
		}
	}

	public static void StartNewScore(GameMode gamemode) {
		GameMode = gamemode;

		FruitSlicedScore = 0;

		StartedAt = DateTime.Now;
		NumberPearsSliced = 0;
		NumberOrangesSliced = 0;
		NumberApplesSliced = 0;
		NumberTrapsSliced = 0;



		switch (gamemode) {
			case GameMode.Classic:
				LivesRemaining = 3;
				break;
			case GameMode.Arcade:
				LivesRemaining = 1;
				break;

			case GameMode.TimeTrial:
				LivesRemaining = 10000000; //set high so the HUD doesn't show it

				ShouldEndAt = DateTime.Now.AddSeconds(60);


				break;
		}

		Ended = false;
	}

	public static void AddSliced(ObjectType type) {
		switch (type) {
			case ObjectType.Pear:
				NumberPearsSliced++;
				break;
			case ObjectType.Orange:
				NumberOrangesSliced++;
				break;
			case ObjectType.Apple:
				NumberApplesSliced++;
				break;
		}

		// Gains a life whenever the fruit score is an exact multiple of 150: 150/150 is 1.0 with
		// remainder 0, while 151 leaves a remainder.
		double newLifeMultiple = (double)FruitSlicedScore/150;
		double newLifeMultipleMod = newLifeMultiple%1;
		if (newLifeMultipleMod == 0) {
			AddLife();
		}
	}

	public static void SlicedTrap() {
		NumberTrapsSliced++;
		RemoveLife();
	}
}
