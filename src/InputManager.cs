/*
 * Moves this object to the mouse's world position each frame and sets ShouldSlice from how far it
 * moved since the last frame.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {

	public bool ShouldSlice;

	public float SliceWhenOverSpeed = 0.01f;
	public int MaxFramesWithoutMovement = 10;

	private int FramesWithoutMovement;
	private Vector3 LastFramesPosition;

	// Use this for initialization
	void Start () {
		LastFramesPosition = new Vector3(0,0,0);
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 currentMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		currentMousePosition.z = 0;
		gameObject.transform.position = currentMousePosition;
		float speed = Vector3.Distance(LastFramesPosition, currentMousePosition);

		if (speed >= SliceWhenOverSpeed) {
			ShouldSlice = true;
			FramesWithoutMovement = 0;
		}
		else {
			// ShouldSlice stays on through slow frames: with the default 10, it turns off on the
			// eleventh slow frame in a row.
			if (FramesWithoutMovement >= MaxFramesWithoutMovement) {
				ShouldSlice = false;
			}
			else {
				FramesWithoutMovement++;
			}
		}

		LastFramesPosition = currentMousePosition;
	}
}
