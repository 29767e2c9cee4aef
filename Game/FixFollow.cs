using UnityEngine;

/// <summary>
/// Keeps this object on its subject, e.g. a tag light on the survivor it marks.
/// </summary>
public class FixFollow : MonoBehaviour {
	public Transform subject;
	Transform qacTransform = null;

	void Start () 
	{
		qacTransform = transform;
	}
	
	void Update () 
	{
		if(subject != null)
			qacTransform.position = subject.position;
	}
}
