/*
 * Keeps a single persistent instance across scene loads and mutes or unmutes all audio by
 * switching the global listener volume between 0 and 1.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

	public static MusicManager instance;

	void Awake() {
		// A later copy finds another instance already set and destroys its own object.
		if (instance != this) {
			if (instance != null) {
				Destroy(gameObject);
				Debug.Log("Another music manager tried to load, but it was killed (as expected)");
			} else {
				instance = this;
				DontDestroyOnLoad(gameObject);
			}
		}
	}
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ToggleMasterVolume() {
		if (IsMasterVolumeEnabled) {
			DisableMasterVolume();
		}
		else {
			EnableMasterVolume();
		}
	}

	public bool IsMasterVolumeEnabled {
		get {
			return (AudioListener.volume != 0);
		}
	}

	public void DisableMasterVolume() {
		AudioListener.volume = 0f;
	}

	public void EnableMasterVolume() {
		AudioListener.volume = 1f;
	}
}
