// The host program: it plays the Unity engine's part, not the game's. It lays out the scenes that the
// scripts load by name, runs frames and turns typed commands, one a line, into the player's input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene by name for Engine.LayOut: every scene gets a MainCamera-tagged camera and a
/// GameManager, MainMenu adds music and its toggle, play scenes add scoring, pointer, spawner and
/// remover, and all but MainMenu add a score UI. Objects are built and wired outside the scene and
/// joined only at the end, so every field set here is in place before any Awake runs; Awake then
/// runs in creation order, and each object sees in Engine.Scene only the objects joined before it.
/// </summary>
public static class Scenes {
	public static void LayOut(string name) {
		List<GameObject> scene = new List<GameObject>();
		New(scene, "Main Camera", "MainCamera").AddComponent<Camera>();
		New(scene, "GameManager").AddComponent<GameManager>();

		if (name == "MainMenu") {
			New(scene, "Music").AddComponent<MusicManager>();
			GameObject toggle = New(scene, "MusicToggle");
			toggle.AddComponent<Toggle>();
			toggle.AddComponent<MusicToggle>();
		}
		else {
			// Scenes whose names end in "End", such as ClassicModeEnd, only show totals, so they
			// get no ScoreManager, pointer, spawner or remover.
			if (!name.EndsWith("End")) {
				GameObject scoreObject = New(scene, "ScoreManager");
				scoreObject.AddComponent<AudioSource>();
				ScoreManager scoreManager = scoreObject.AddComponent<ScoreManager>();
				// These clips carry only a name; the AudioSource stub prints that name when one is
				// played, and the tests read those lines.
				scoreManager.LostALife = new AudioClip { name = "LostALife" };
				scoreManager.GainedALife = new AudioClip { name = "GainedALife" };
				scoreManager.TimeTrialChilliSound = new AudioClip { name = "TimeTrialChilliSound" };

				// The pointer is found by its Player tag, and its Collider2D is what Slice hands
				// to each thrown object's OnTriggerEnter2D.
				GameObject pointer = New(scene, "Pointer", IdentifierTags.Player);
				pointer.AddComponent<InputManager>();
				pointer.AddComponent<Collider2D>();
				// Slice treats the children of any object with this tag as the objects in play.
				New(scene, "SpawnedObjects", "SpawnedObjectHolder");

				GameObject spawnerObject = New(scene, "FruitSpawner");
				FruitSpawner spawner = spawnerObject.AddComponent<FruitSpawner>();
				// The two children are attached before Join, which adds children to the scene
				// recursively; Transform.Find locates them by their exact names.
				new GameObject("LeftSpawner").transform.parent = spawnerObject.transform;
				new GameObject("RightSpawner").transform.parent = spawnerObject.transform;
				spawnerObject.transform.Find("LeftSpawner").position = new Vector3(-8, -6, 0);
				spawnerObject.transform.Find("RightSpawner").position = new Vector3(8, -6, 0);
				// Prefabs from Thrown are never joined, so Frame, Find and the tag searches skip
				// them; only copies made by Instantiate enter the scene.
				spawner.SpawnableFruit = new[] { Thrown(ObjectType.Pear), Thrown(ObjectType.Orange), Thrown(ObjectType.Apple) };
				spawner.SpawnableTraps = new[] { Thrown(ObjectType.Chilli) };
				spawner.SpawnTraps = true;

				GameObject remover = New(scene, "BelowPlayArea");
				remover.AddComponent<BelowPlayAreaRemover>();
				remover.AddComponent<Collider2D>();
			}

			ScoreUIManager ui = New(scene, "ScoreUI").AddComponent<ScoreUIManager>();
			ui.totalFruitSlicedScoreUI = Label(scene, "FruitScore");
			ui.timeScoreUI = Label(scene, "TimeScore");
			if (name == "ClassicMode") {
				// Classic mode gets three life images, named Life1 to Life3.
				ui.LifeImages = new[] { 1, 2, 3 }.Select(life => New(scene, "Life" + life).AddComponent<Image>()).ToArray();
			}
			else if (name.EndsWith("End")) {
				ui.TotalScoreUI = Label(scene, "TotalScore");
				ui.numPearsUI = Label(scene, "Pears");
				ui.numOrangeUI = Label(scene, "Oranges");
				ui.numAppleUI = Label(scene, "Apples");
			}
		}

		foreach (GameObject gameObject in scene) {
			Engine.Join(gameObject);
		}
	}

	/// <summary>
	/// The default tag matches the one a new GameObject already has.
	/// </summary>
	private static GameObject New(List<GameObject> scene, string name, string tag = "Untagged") {
		GameObject gameObject = new GameObject(name) { tag = tag };
		scene.Add(gameObject);
		return gameObject;
	}

	private static Text Label(List<GameObject> scene, string name) {
		return New(scene, name).AddComponent<Text>();
	}

	/// <summary>
	/// A prefab of a thrown object; a fruit's sliced piece is a prefab too.
	/// </summary>
	private static GameObject Thrown(ObjectType type) {
		// For example, ObjectType.Pear gives a "Pear" prefab tagged SpawnedObject whose sliced
		// piece is a "SlicedPear" prefab tagged AlreadySliced; a chilli gets no piece and costs no
		// life when missed.
		GameObject thrown = Body(type.ToString(), IdentifierTags.SpawnedObject);
		thrown.AddComponent<SpriteRenderer>();
		SpawnedObject spawnedObject = thrown.AddComponent<SpawnedObject>();
		spawnedObject.ObjectType = type;
		if (type == ObjectType.Chilli) {
			spawnedObject.RemoveLifeIfMissed = false;
		}
		else {
			spawnedObject.SlicedObject = Body("Sliced" + type, IdentifierTags.AlreadySliced);
		}
		return thrown;
	}

	private static GameObject Body(string name, string tag) {
		GameObject body = new GameObject(name) { tag = tag };
		body.AddComponent<Rigidbody2D>();
		body.AddComponent<Collider2D>();
		return body;
	}
}

public static class Program {
	public static void Main() {
		// LayOut must be set before the first LoadLevel, since Engine.Load calls it.
		Engine.LayOut = Scenes.LayOut;
		Application.LoadLevel("MainMenu");
		string line;
		// Reads until input ends; a bad command's exception, such as a missing argument or a
		// number that does not parse, is printed and the loop goes on.
		while ((line = Console.ReadLine()) != null) {
			// RemoveEmptyEntries makes "frames   3" give two words and a blank line give none,
			// which is skipped.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				if (words.Length > 0) {
					Run(words);
				}
			}
			catch (Exception e) {
				Console.WriteLine(e.Message);
			}
		}
	}

	private static void Run(string[] words) {
		switch (words[0]) {
			case "click":
				Click(words[1]);
				break;
			case "mouse":
				// Screen pixels: the Camera stub divides by 100, so "mouse 100 200" puts the world
				// point at (1, 2).
				Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
				break;
			case "frames":
				// A count of zero or less runs no frame.
				for (int frame = int.Parse(words[1]); frame > 0; frame--) {
					Engine.Frame();
				}
				break;
			case "wait":
				// Blocks in real time.
				Thread.Sleep(TimeSpan.FromSeconds(double.Parse(words[1])));
				break;
			case "slice":
				Slice();
				break;
			case "miss":
				Miss();
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("Unknown command: " + words[0]);
				break;
		}
	}

	/// <summary>
	/// Presses a menu button (a public method of the scene's GameManager), or flips the music toggle,
	/// after a frame: a button can only be pressed on a scene that has started.
	/// </summary>
	public static void Click(string button) {
		// The frame lets a freshly loaded scene's scripts run Start before a button acts on them.
		Engine.Frame();
		Toggle toggle = Find<Toggle>();
		// "Music" only flips the toggle where one exists; elsewhere it falls through to the
		// GameManager method lookup.
		if (button == "Music" && toggle != null) {
			toggle.isOn = !toggle.isOn;
			return;
		}
		// DeclaredOnly keeps inherited methods such as ToString from being clicked; names are
		// case-sensitive, and a method that takes arguments makes Invoke throw, which Main prints.
		MethodInfo method = typeof(GameManager).GetMethod(button, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		if (method == null) {
			Console.WriteLine("No such button: " + button);
			return;
		}
		method.Invoke(Find<GameManager>(), null);
	}

	/// <summary>
	/// The pointer touches every object under SpawnedObjectHolder.
	/// </summary>
	public static void Slice() {
		GameObject pointer = GameObject.FindGameObjectWithTag(IdentifierTags.Player);
		// The scene is copied first because a trigger can destroy objects or spawn pieces and so
		// change the list; each object gets the pointer as the other collider.
		foreach (GameObject thrown in Engine.Scene.Where(o => o.transform.parent != null && o.transform.parent.gameObject.tag == "SpawnedObjectHolder").ToList()) {
			Engine.Trigger(thrown, pointer);
		}
	}

	/// <summary>
	/// Every thrown object and sliced piece falls into the BelowPlayAreaRemover.
	/// </summary>
	public static void Miss() {
		GameObject remover = Find<BelowPlayAreaRemover>()?.gameObject;
		foreach (GameObject fallen in Engine.Scene.Where(o => o.tag == IdentifierTags.SpawnedObject || o.tag == IdentifierTags.AlreadySliced).ToList()) {
			// The remover receives each fallen object, sliced pieces included.
			Engine.Trigger(remover, fallen);
		}
	}

	private static void Show() {
		Console.WriteLine("Scene: " + Engine.SceneName);
		foreach (Text text in All<Text>()) {
			Console.WriteLine(text.gameObject.name + ": " + text.text);
		}
		foreach (Image image in All<Image>()) {
			Console.WriteLine(image.gameObject.name + (image.enabled ? ": on" : ": off"));
		}
		Console.WriteLine("Volume: " + AudioListener.volume);
		Console.WriteLine("SpawnedObject: " + GameObject.FindGameObjectsWithTag(IdentifierTags.SpawnedObject).Length);
	}

	public static T Find<T>() {
		// Gives null, the default for a class, when the scene has no such component.
		return All<T>().FirstOrDefault();
	}

	/// <summary>
	/// The scene's components of a type.
	/// </summary>
	public static IEnumerable<T> All<T>() {
		// Lazy: the scene is read again on each enumeration, in the order objects joined it.
		return Engine.Scene.Select(o => o.GetComponent<T>()).Where(component => component != null);
	}
}
