/*
 * Each click on this object adds one to the linked ScoreScript's score.
 */
using UnityEngine;

public class ScoreClick : MonoBehaviour {
	public ScoreScript myScore;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	void OnMouseDown()
	{
		if(myScore != null)
		{
			myScore.score++;
		}
	}
}
