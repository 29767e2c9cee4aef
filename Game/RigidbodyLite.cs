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
		// Velocity is in units per second; while not moving the object stays where it is.
		if(moving)
			qacCharConn.Move(velocity * Time.deltaTime);
		else
		{
			qacCharConn.Move(Vector3.zero);
		}
	}
}
