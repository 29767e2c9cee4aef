using UnityEngine;

public class URLClick : MonoBehaviour {
	public string url;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	void OnMouseDown()
	{
		// Opens url with the platform's default handler on every click.
		Application.OpenURL(url);
	}
}
