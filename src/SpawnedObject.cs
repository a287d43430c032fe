using UnityEngine;

public class SpawnedObject : MonoBehaviour {

	public ObjectType ObjectType;

	public bool IsSliced {
		get { return sliced; }
	}

	private bool sliced;

	public GameObject SlicedObject;

	public bool RemoveLifeIfMissed = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D col) {
		GameObject objectEnteredSlice = col.gameObject;

		// Only the pointer object triggers a slice, and only while it is moving fast enough.
		if (!(objectEnteredSlice.tag == IdentifierTags.Player && objectEnteredSlice.GetComponent<InputManager>().ShouldSlice)) {
			return;
		}

		// Marked sliced before destroying, so the bottom remover does not also count it as missed.
		sliced = true;

		if (ObjectType == ObjectType.Chilli) {
			ScoreManager.SlicedTrap(); //Handles adding to the sliced trap total, too
			Destroy(gameObject);
		}
		else {
			ScoreManager.FruitSlicedScore++; // increment our score variable
			ScoreManager.AddSliced(ObjectType);

			// The sliced prefab keeps the whole fruit's spin; the original is hidden at once and
			// destroyed.
			GameObject slice = Instantiate(SlicedObject, gameObject.transform.position, Quaternion.identity) as GameObject;
			slice.GetComponent<Rigidbody2D>().angularVelocity = gameObject.GetComponent<Rigidbody2D>().angularVelocity;
			gameObject.GetComponent<SpriteRenderer>().enabled = false;
			Destroy(gameObject);
		}
	}
}
