// One test a job of the game, through the example's scenes, frames and contacts. The scripts keep
// static state, so the tests stay in one class, which xunit runs one test at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests {
	private readonly StringWriter console = new StringWriter();

	/// <summary>
	/// xunit builds a new instance for each test, so this resets the static state the scripts share
	/// and captures the console for Played.
	/// </summary>
	public GameTests() {
		Engine.Scene.Clear();
		Engine.LayOut = Scenes.LayOut;
		ScoreManager.instance = null;
		MusicManager.instance = null;
		AudioListener.volume = 1;
		Input.mousePosition = new Vector3(0, 0, 0);
		Console.SetOut(console);
	}

	[Theory]
	[InlineData("ClassicMode", GameMode.Classic, 3)]
	[InlineData("ArcadeMode", GameMode.Arcade, 1)]
	[InlineData("TimeTrialMode", GameMode.TimeTrial, 10000000)]
	public void MenuButtonsStartAFreshGame(string scene, GameMode mode, int lives) {
		StartGame(scene);
		// Every counter is set to 5 so the asserts below show that starting a mode resets them.
		ScoreManager.FruitSlicedScore = ScoreManager.NumberPearsSliced = ScoreManager.NumberOrangesSliced = 5;
		ScoreManager.NumberApplesSliced = ScoreManager.NumberTrapsSliced = ScoreManager.LivesRemaining = 5;
		Program.Click("LoadMainMenu");
		Assert.Equal("MainMenu", Engine.SceneName);

		Program.Click("Load" + scene);
		Assert.Equal(scene, Engine.SceneName);
		Assert.Equal(mode, ScoreManager.GameMode);
		Assert.Equal(lives, ScoreManager.LivesRemaining);
		Assert.Equal(0, ScoreManager.FruitSlicedScore + ScoreManager.NumberPearsSliced + ScoreManager.NumberOrangesSliced + ScoreManager.NumberApplesSliced + ScoreManager.NumberTrapsSliced);
		Assert.InRange((DateTime.Now - ScoreManager.StartedAt).TotalSeconds, 0, 1);
		if (mode == GameMode.TimeTrial) {
			// The trial ends about one minute after it starts.
			Assert.InRange((ScoreManager.ShouldEndAt - DateTime.Now).TotalSeconds, 59, 60);
		}
		Assert.False(ScoreManager.Ended);
		// Only one ScoreManager is left after leaving a game and starting another.
		Assert.Single(Program.All<ScoreManager>());
	}

	[Fact]
	public void SpawnerThrowsFromBothSidesNoMoreThanMaxFruitAtOnce() {
		StartGame("ClassicMode");
		FruitSpawner spawner = Program.Find<FruitSpawner>();
		Throw(0);
		// The second throw adds nothing: with the spawner's default limit one object is in play at
		// a time.
		Throw(0);
		Assert.Single(GameObject.FindGameObjectsWithTag(IdentifierTags.SpawnedObject));

		spawner.MaxFruitAtOnce = 40;
		// Thirty-nine more throws make 40 in play, the new limit.
		for (int count = 1; count < 40; count++) {
			Throw(0);
		}
		GameObject[] inPlay = GameObject.FindGameObjectsWithTag(IdentifierTags.SpawnedObject);
		Assert.Equal(40, inPlay.Length);
		// Only two x values occur, the spawners' -8 and 8.
		Assert.Equal(2, inPlay.Select(thrown => thrown.transform.position.x).Distinct().Count());
		foreach (GameObject thrown in inPlay) {
			Rigidbody2D body = thrown.GetComponent<Rigidbody2D>();
			Assert.Equal("SpawnedObjectHolder", thrown.transform.parent.gameObject.tag);
			Assert.NotEqual(ObjectType.Chilli, thrown.GetComponent<SpawnedObject>().ObjectType);
			// Positive x velocity means thrown from the left spawner.
			Assert.Equal(spawner.transform.Find(body.velocity.x > 0 ? "LeftSpawner" : "RightSpawner").position.x, thrown.transform.position.x);
			Assert.InRange(Math.Abs(body.velocity.x), 4, 8);
			Assert.InRange(body.velocity.y, 6, 12.5f);
			Assert.Equal(250, body.angularVelocity);
		}

		spawner.MaxFruitAtOnce = 41;
		// Raising the limit by one and forcing traps yields a chilli.
		Assert.Equal(ObjectType.Chilli, Throw(1).GetComponent<SpawnedObject>().ObjectType);

		// Traps stay out with the switch off or with no trap prefab.
		spawner.MaxFruitAtOnce = 43;
		spawner.SpawnTraps = false;
		Assert.NotEqual(ObjectType.Chilli, Throw(1).GetComponent<SpawnedObject>().ObjectType);
		spawner.SpawnTraps = true;
		spawner.SpawnableTraps = new GameObject[0];
		Assert.NotEqual(ObjectType.Chilli, Throw(1).GetComponent<SpawnedObject>().ObjectType);
		// 40 fruit, one chilli and two more fruit make 43.
		Assert.Equal(43, GameObject.FindGameObjectsWithTag(IdentifierTags.SpawnedObject).Length);
	}

	[Fact]
	public void FastPointerSlicesUntilItStaysStillTooLong() {
		StartGame("ClassicMode");
		InputManager pointer = Program.Find<InputManager>();
		Engine.Frame();
		// The first frame has no movement to measure.
		Assert.False(pointer.ShouldSlice);
		Input.mousePosition = new Vector3(100, 200, 0);
		Engine.Frame();
		Assert.True(pointer.ShouldSlice);
		// Mouse (100, 200) maps to world (1, 2), so the pointer's y is 2.
		Assert.Equal(2, pointer.transform.position.y);
		// It keeps slicing for exactly MaxFramesWithoutMovement still frames, then stops on the
		// next one.
		Frames(pointer.MaxFramesWithoutMovement);
		Assert.True(pointer.ShouldSlice);
		Engine.Frame();
		Assert.False(pointer.ShouldSlice);
	}

	[Fact]
	public void SlicingFruitScoresItLeavesAPieceAndEvery150thGivesALife() {
		StartGame("ClassicMode");
		FruitSpawner spawner = Program.Find<FruitSpawner>();
		// Two lives leave room to see a life gained later.
		ScoreManager.LivesRemaining = 2;
		foreach (GameObject prefab in spawner.SpawnableFruit) {
			// Each fruit prefab is made the only choice in turn, so one of each kind is sliced.
			spawner.SpawnableFruit = new[] { prefab };
			SliceNew(0);
		}
		Assert.Equal(3, ScoreManager.FruitSlicedScore);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { ScoreManager.NumberPearsSliced, ScoreManager.NumberOrangesSliced, ScoreManager.NumberApplesSliced });
		Assert.Equal(3, GameObject.FindGameObjectsWithTag(IdentifierTags.AlreadySliced).Length);
		Assert.Equal(2, ScoreManager.LivesRemaining);

		// A pointer still for more than MaxFramesWithoutMovement frames does not cut.
		Frames(11);
		GameObject fruit = Throw(0);
		// The pointer has been still, so this slice changes nothing.
		Program.Slice();
		Assert.Equal(3, ScoreManager.FruitSlicedScore);
		Assert.Contains(fruit, Engine.Scene);
		// This throws a second object and slices both with a moving pointer, removing the first
		// fruit and hiding its sprite.
		SliceNew(0);
		Assert.DoesNotContain(fruit, Engine.Scene);
		Assert.False(fruit.GetComponent<SpriteRenderer>().enabled);

		// From 149 the next slice reaches 150 and restores the third life.
		ScoreManager.FruitSlicedScore = 149;
		SliceNew(0);
		Assert.Equal(3, ScoreManager.LivesRemaining);
		// Reaching 300 with three lives leaves the count at 3; since Played gives exactly one
		// "GainedALife", no other sound played in this test.
		ScoreManager.FruitSlicedScore = 299;
		SliceNew(0);
		Assert.Equal(3, ScoreManager.LivesRemaining);
		Assert.Equal("GainedALife", Played());
	}

	/// <summary>
	/// A chilli costs a life in Classic, ends Arcade without a sound, and only plays its sound in
	/// TimeTrial.
	/// </summary>
	[Theory]
	[InlineData("ClassicMode", 2, "LostALife", "ClassicMode")]
	[InlineData("ArcadeMode", 0, "", "ArcadeModeEnd")]
	[InlineData("TimeTrialMode", 10000000, "TimeTrialChilliSound", "TimeTrialMode")]
	public void SlicingAChilliCostsWhatItsModeSays(string mode, int lives, string sound, string scene) {
		StartGame(mode);
		SliceNew(1);
		Assert.Equal(1, ScoreManager.NumberTrapsSliced);
		Assert.Equal(0, ScoreManager.FruitSlicedScore);
		Assert.Equal(lives, ScoreManager.LivesRemaining);
		Assert.Equal(sound, Played());
		Assert.Equal(scene, Engine.SceneName);
		// A sliced chilli leaves no piece and nothing in play.
		Assert.Empty(GameObject.FindGameObjectsWithTag(IdentifierTags.SpawnedObject));
	}

	[Fact]
	public void MissedFruitCostLivesAndTheThirdEndsClassic() {
		StartGame("ClassicMode");
		SliceNew(0);
		Throw(1);
		Program.Miss();
		// A missed sliced piece and a missed chilli cost no life, and both leave the scene.
		Assert.Equal(3, ScoreManager.LivesRemaining);
		Assert.Empty(GameObject.FindGameObjectsWithTag(IdentifierTags.AlreadySliced));
		Assert.Empty(GameObject.FindGameObjectsWithTag(IdentifierTags.SpawnedObject));

		Throw(0);
		Program.Miss();
		Assert.Equal(2, ScoreManager.LivesRemaining);
		Assert.Equal("LostALife", Played());
		Throw(0);
		Program.Miss();
		Throw(0);
		Program.Miss();
		// Three missed fruit take lives from 3 to 0 and move to the end scene.
		Assert.Equal(0, ScoreManager.LivesRemaining);
		Assert.Equal("ClassicModeEnd", Engine.SceneName);
	}

	[Fact]
	public void ClassicScoresTimeAliveAndTimeTrialCountsDownToItsEnd() {
		StartGame("ClassicMode");
		// Ten seconds alive shows a time score between 125 and 126.
		ScoreManager.StartedAt = DateTime.Now.AddSeconds(-10);
		Engine.Frame();
		Assert.InRange(double.Parse(Program.Find<ScoreUIManager>().timeScoreUI.text), 125, 126);

		StartGame("TimeTrialMode");
		ScoreManager.ShouldEndAt = DateTime.Now.AddSeconds(20);
		Engine.Frame();
		Assert.Equal("20s", Program.Find<ScoreUIManager>().timeScoreUI.text);
		// Reaching ShouldEndAt ends the game and loads its end scene on the next frame.
		ScoreManager.ShouldEndAt = DateTime.Now;
		Engine.Frame();
		Assert.True(ScoreManager.Ended);
		Assert.Equal("TimeTrialModeEnd", Engine.SceneName);
	}

	[Fact]
	public void HudShowsLivesAndEndScreensShowTotals() {
		StartGame("ClassicMode");
		Image[] lifeImages = Program.Find<ScoreUIManager>().LifeImages;
		foreach (int lives in new[] { 3, 2, 1 }) {
			ScoreManager.LivesRemaining = lives;
			Engine.Frame();
			// Life1 stays on; Life2 needs more than one life, Life3 more than two.
			Assert.Equal(new[] { true, lives > 1, lives > 2 }, lifeImages.Select(image => image.enabled));
		}

		ScoreManager.LivesRemaining = 0;
		ScoreManager.FruitSlicedScore = 7;
		ScoreManager.TimeScore = 125;
		ScoreManager.NumberPearsSliced = 4;
		ScoreManager.NumberOrangesSliced = 2;
		ScoreManager.NumberApplesSliced = 1;
		Application.LoadLevel("ClassicModeEnd");
		Engine.Frame();
		// Texts come in scene order: FruitScore, TimeScore, TotalScore, Pears, Oranges, Apples;
		// 132 is 7 plus 125.
		Assert.Equal(new[] { "7", "125", "132", "4", "2", "1" }, Texts());

		ScoreManager.GameMode = GameMode.TimeTrial;
		ScoreManager.Ended = true;
		ScoreManager.NumberTrapsSliced = 2;
		Engine.Frame();
		// For an ended time trial with two traps, the time field reads -4 and the total 3, that is
		// 7 minus 4.
		Assert.Equal(new[] { "7", "-4", "3", "4", "2", "1" }, Texts());
	}

	[Fact]
	public void MusicToggleMutesAndOneMusicManagerLastsAcrossScenes() {
		Application.LoadLevel("MainMenu");
		MusicManager music = MusicManager.instance;
		Program.Click("Music");
		Assert.Equal(0, AudioListener.volume);
		Program.Click("Music");
		Assert.Equal(1, AudioListener.volume);

		Program.Click("LoadArcadeMode");
		Program.Click("LoadMainMenu");
		// The same MusicManager survives going to a game and back, with no second one added.
		Assert.Same(music, Program.All<MusicManager>().Single());
		Program.Click("Music");
		Assert.Equal(0, AudioListener.volume);
	}

	/// <summary>
	/// Presses the mode's button in MainMenu; nothing is thrown until a test asks.
	/// </summary>
	private static void StartGame(string mode) {
		Application.LoadLevel("MainMenu");
		Program.Click("Load" + mode);
		// A zero spawn chance keeps frames from throwing anything.
		Program.Find<FruitSpawner>().SpawnChance = 0;
	}

	private static GameObject Throw(float trapChance) {
		FruitSpawner spawner = Program.Find<FruitSpawner>();
		spawner.SpawnChance = 1;
		spawner.TrapSpawnChance = trapChance;
		Engine.Frame();
		spawner.SpawnChance = 0;
		// Join appends, so the last match is the newest throw.
		return GameObject.FindGameObjectsWithTag(IdentifierTags.SpawnedObject).Last();
	}

	/// <summary>
	/// Throws an object and slices it with a fast pointer.
	/// </summary>
	private static void SliceNew(float trapChance) {
		Throw(trapChance);
		// Moving 100 pixels, one world unit, in one frame makes the pointer fast enough to slice.
		Input.mousePosition = new Vector3(Input.mousePosition.x + 100, 0, 0);
		Engine.Frame();
		Program.Slice();
	}

	private static void Frames(int count) {
		for (int frame = 0; frame < count; frame++) {
			Engine.Frame();
		}
	}

	private string Played() {
		// Substring(8) drops "Playing " and Trim drops a trailing carriage return; with no sound
		// played the result is empty.
		return string.Join(",", console.ToString().Split('\n').Where(line => line.StartsWith("Playing ")).Select(line => line.Substring(8).Trim()));
	}

	private static string[] Texts() {
		return Program.All<Text>().Select(text => text.text).ToArray();
	}
}
