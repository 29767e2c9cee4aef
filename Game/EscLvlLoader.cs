/*
 * Loads the level named by levelName whenever Escape is pressed.
 */
using UnityEngine;

public class EscLvlLoader : MonoBehaviour {
	public string levelName;

	void Start () 
	{
	
	}
	
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevel(levelName);
	}
}
