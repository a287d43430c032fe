using UnityEngine;
using UnityEngine.UI;

public class MusicToggle : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Looks up the object named "Music"; if it is absent, this line throws.
		MusicManager musicManager = GameObject.Find("Music").GetComponent<MusicManager>();

		gameObject.GetComponent<Toggle>().onValueChanged.AddListener(
			delegate(bool isChecked) {
				musicManager.ToggleMasterVolume();
		});
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
