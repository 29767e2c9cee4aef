/*
 * Moves this object with W, A, S and D at panSpeed units per second along its local axes. It can
 * first turn the object to match the main camera's heading.
 */
using UnityEngine;

public class WASDPan : MonoBehaviour {
	Transform qacTransform = null;
	public float panSpeed = 3;
	public bool relativeToCamera = true;

	void Start () 
	{
		qacTransform = transform;
	}
	
	void Update () 
	{
		CheckInput();
	}

	void CheckInput()
	{
		Vector3 qacVector = new Vector3();

		// Opposite keys cancel out; diagonals add up, so panSpeed 3 gives about 4.24 units per
		// second.
		if(Input.GetKey("w"))
			qacVector += new Vector3(0, 0, panSpeed);
		if(Input.GetKey("s"))
			qacVector += new Vector3(0, 0, -panSpeed);
		if(Input.GetKey("a"))
			qacVector += new Vector3(-panSpeed, 0, 0);
		if(Input.GetKey("d"))
			qacVector += new Vector3(panSpeed, 0, 0);

		if(relativeToCamera)
		{
			Quaternion camRot = Camera.mainCamera.transform.rotation;
			// Keeping only the y and w parts of the camera rotation leaves a turn about the
			// vertical axis, so movement stays level.
			transform.rotation = new Quaternion(0, camRot.y, 0, camRot.w);
		}

		qacTransform.Translate(qacVector * Time.deltaTime);
	}
}
