/*
 * Runs game time at altTimeScale while speedKey is held, and at normal speed otherwise.
 */
using UnityEngine;

public class TimeSpeeder : MonoBehaviour {
	public KeyCode speedKey = KeyCode.E;
	public float altTimeScale = 25;

	void Start () 
	{
	
	}
	
	void Update () 
	{
		if(Input.GetKey(speedKey))
			Time.timeScale = altTimeScale;
		else
			Time.timeScale = 1;
	}
}
