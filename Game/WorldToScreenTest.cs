using UnityEngine;

public class WorldToScreenTest : MonoBehaviour {
	public Vector3 screenPos;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Pixels from the bottom-left of the screen, with z as distance from the camera.
		screenPos = Camera.mainCamera.WorldToScreenPoint(transform.position);
	}
}
