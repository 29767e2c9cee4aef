/*
 * Quits the application when this object's collider is clicked, and logs both clicks and mouse
 * hover entries.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour {
	public string levelName;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	void OnMouseDown()
	{
		Debug.Log("MOUSE DOWNED ON LEVEL BUTTON!");
		Application.Quit();
	}

	void OnMouseEnter()
	{
		Debug.Log("MOUSE ENTERED ON LEVEL BUTTOn!");
	}
}
