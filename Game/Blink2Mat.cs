using UnityEngine;

/// <summary>
/// Flashes its renderer with flashMat for flashTime seconds, then puts normalMat back.
/// </summary>
public class Blink2Mat : MonoBehaviour {
	public Material normalMat;
	public Material flashMat;
	public float flashTime = 0.2f;
	float flashClock = 0.0f;

	void Update () 
	{
		if(flashClock > 0)
		{
			flashClock -= Time.deltaTime;

			if(flashClock <= 0)
				renderer.material = normalMat;
		}
	}

	public void Flash()
	{
		renderer.material = flashMat;
		flashClock = flashTime;
	}
}
