/*
 * Sets this object's material to white at half opacity once, on start.
 */
using UnityEngine;

public class MainLogo : MonoBehaviour {

	void Start () 
	{
		Color c = new Color(1, 1, 1, 0.5f);

		renderer.material.color = c;
	}
	
	void Update () 
	{
	
	}
}
