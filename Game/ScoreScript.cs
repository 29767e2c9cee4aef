/*
 * Rewrites the TextMesh on this object every frame as the label, a space and the score.
 */
using UnityEngine;

public class ScoreScript : MonoBehaviour {
	public int score = 0;
	public string label;
	TextMesh txtRenderer = null;

	void Start () 
	{
		txtRenderer = GetComponent<TextMesh>();
	}
	
	void Update () 
	{
		txtRenderer.text = label + " " + score.ToString();
	}
}
