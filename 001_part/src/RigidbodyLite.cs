using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class RigidbodyLite : MonoBehaviour {
	public bool moving = false;
	public Vector3 velocity;
	Transform qacTransform = null;
	CharacterController qacCharConn;

	void Start () 
	{
		qacCharConn = GetComponent<CharacterController>();
		qacTransform = transform;
	}
	
	void Update () 
	{
		// Velocity is in units per second; while not moving the object is pinned to the world
		// origin every frame.
		if(moving)
			qacCharConn.Move(velocity * Time.deltaTime);
		else
		{
			qacTransform.position = Vector3.zero;
		}
	}
}
