/*
 * Keeps this object tagHeight above its target and spinning about the vertical axis at
 * rotationSpeed degrees per second.
 */
using UnityEngine;

public class SpinFollow : MonoBehaviour {
	public GameObject target;
	public float rotationSpeed = 60.0f;
	public float tagHeight = 2.0f;
	public Transform qacTransform = null;

	
	void Start () 
	{
		qacTransform = transform;
	}
	
	void Update () 
	{
		FollowSubject();
	}

	void FollowSubject()
	{
		if(target != null)
		{
			qacTransform.position = target.transform.position + new Vector3(0, tagHeight, 0);
			qacTransform.Rotate(0, Time.deltaTime * rotationSpeed, 0);
		}
		else
		{
			// Once the target is destroyed or unset, this marker removes itself.
			Destroy(gameObject);
		}
	}
}
