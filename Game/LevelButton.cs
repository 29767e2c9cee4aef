/*
 * Clicking this object plays an optional click sound and loads a level. It loads either the fixed
 * levelName or, in random mode, one picked from levelNames.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {
	public string levelName;
	public bool randomMode = false;
	public string[] levelNames;
	public AudioSource clickSound;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	void OnMouseDown()
	{
		if(clickSound != null)
			clickSound.Play();

		if(randomMode && levelNames.Length > 0)
		{
			// Integer Random.Range excludes its upper bound, so with three names the index is 0, 1
			// or 2.
			int randomLevel = Random.Range(0, levelNames.Length);
			if(randomLevel >= levelNames.Length)
				randomLevel = levelNames.Length - 1;

			string loadName = levelNames[randomLevel];

			Application.LoadLevel(loadName);
		}
		else
			Application.LoadLevel(levelName);
	}

	void OnMouseEnter()
	{
	}
}
