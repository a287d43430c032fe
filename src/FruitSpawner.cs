/*
 * Randomly launches fruit or trap prefabs from one of two child spawn points, keeping the number
 * of objects tagged as spawned below a cap. Start looks up the holder and both spawn points.
 * Update then picks a prefab, and RandomSpawnInfo chooses a side, a position and a velocity. The
 * new object is parented under the holder.
 */
using UnityEngine;

public class FruitSpawner : MonoBehaviour {

	public bool SpawnPowerups;
	public bool SpawnTraps;

	public GameObject[] SpawnableFruit;
	public GameObject[] SpawnablePowerups;
	public GameObject[] SpawnableTraps;

	/// <summary>
	/// This is a chance per frame, not per second: at 0.1 and 60 frames a second, about six spawns
	/// a second are tried while under the cap.
	/// </summary>
	public float SpawnChance = 0.1f;
	public float TrapSpawnChance = 0.1f;

	public int MaxFruitAtOnce = 1;

	private GameObject spawnedObjectHolder;
	private GameObject leftSpawner;
	private GameObject rightSpawner;

	void Start () {
		spawnedObjectHolder = GameObject.FindGameObjectWithTag("SpawnedObjectHolder");
		if (spawnedObjectHolder == null) {
			Debug.LogError("SpawnedObjectHolder does not exist");
		}

		leftSpawner = transform.Find("LeftSpawner").gameObject;
		if (leftSpawner == null) {
			Debug.LogError("Unable to find LeftSpawner");
		}

		rightSpawner = transform.Find("RightSpawner").gameObject;
		if (rightSpawner == null) {
			Debug.LogError("Unable to find RightSpawner");
		}
	}

	void Update () {
		// Counts every object in the scene that carries the SpawnedObject tag, not only those
		// under the holder.
		if (GameObject.FindGameObjectsWithTag(IdentifierTags.SpawnedObject).Length < MaxFruitAtOnce) {
			if (Random.value <= SpawnChance) {
				GameObject toSpawn;
				// With SpawnTraps on and a trap prefab assigned, a trap replaces the fruit with
				// probability TrapSpawnChance; only the first trap prefab is ever used.
				if (SpawnTraps && SpawnableTraps.Length > 0 && Random.value <= TrapSpawnChance) {
					toSpawn = SpawnableTraps[0];
				}
				else {
					int spawnableFruitIndex = Random.Range(0, SpawnableFruit.Length);
					toSpawn = SpawnableFruit[spawnableFruitIndex];
				}

				SpawnInfo spawnInfo = RandomSpawnInfo();
				GameObject spawned = Instantiate(toSpawn, spawnInfo.Position, Quaternion.identity) as GameObject;
				spawned.transform.parent = spawnedObjectHolder.transform;
				spawned.GetComponent<Rigidbody2D>().velocity = spawnInfo.Velocity;
				spawned.GetComponent<Rigidbody2D>().angularVelocity = 250;
			}
		}
	}

	public struct SpawnInfo {
		public Vector3 Position;
		public Vector3 Velocity;
	}

	private SpawnInfo RandomSpawnInfo() {
		SpawnInfo spawnInfo = new SpawnInfo();

		// Integer Random.Range excludes the upper bound, so this gives 0 or 1.
		int randomSide = Random.Range(0, 2);

		switch (randomSide) {
			case 0: //left
				spawnInfo.Position = leftSpawner.transform.position;
				// From the left, x speed is between 4 and 8 (rightward) and y speed between 6 and
				// 12.5 (upward); the right side mirrors x.
				spawnInfo.Velocity = RandomVelocity(4, 8, 6, 12.5f);
				break;
			case 1: //right
				spawnInfo.Position = rightSpawner.transform.position;
				spawnInfo.Velocity = RandomVelocity(-4, -8, 6, 12.5f);
				break;
			default:
				Debug.LogError(string.Format("Unable to decide a RandomSpawnLocation because randomSide was invalid ({0})", randomSide));
				spawnInfo.Position = new Vector3(0,0,0);
				spawnInfo.Velocity = new Vector3(0,0,0);
				break;
		}

		return spawnInfo;
	}

	private Vector3 RandomVelocity(float minX, float maxX, float minY, float maxY) {
		float x = Random.Range(minX, maxX);
		float y = Random.Range(minY, maxY);

		return new Vector3(x, y, 0);
	}
}
