using UnityEngine;

public class TextureScrolling : MonoBehaviour {

	public float xSpeed=1;
	public float ySpeed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    // Offset grows with total time, so speed is texture widths per second from scene start.
	    float offset = Time.time * xSpeed;
		float offset2 = Time.time * ySpeed;
		
      renderer.material.mainTextureOffset = new Vector2(offset,offset2);
	}
}
