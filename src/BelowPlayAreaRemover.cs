/*
 * Destroys objects that fall into this trigger below the play area, and costs a life when an
 * unsliced spawned object that removes lives is missed.
 */
using UnityEngine;

public class BelowPlayAreaRemover : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D col) {
		GameObject enteredObject = col.gameObject;

		// Already-sliced pieces are only cleaned up, and no life is lost.
		if (enteredObject.tag == IdentifierTags.AlreadySliced) {
			Destroy(col.gameObject);
			return;
		}

		SpawnedObject spawnedObject = (SpawnedObject)enteredObject.GetComponent(IdentifierTags.SpawnedObject);
		if (spawnedObject != null && !spawnedObject.IsSliced) {
			if (spawnedObject.RemoveLifeIfMissed) {
				Debug.Log("RemoveLifeIfMissed");
				ScoreManager.RemoveLife();
			}
			Destroy(col.gameObject);
		}
	}
}
