using UnityEngine;

/// <summary>
/// Finds the nearest active SignalBeacon each frame and shows its signal strength as text and as a
/// bar width.
/// </summary>
public class HomingDevice : MonoBehaviour {
	public TextMesh signalDisplay;
	public Transform signalBar;
	public Vector3 signalBarScale;
	public float signalBarMaxScale = 100.0f;
	public float beepScaleFactor = 0.5f;
	float distance2Closest = 0.0f;
	SignalBeacon closestBeacon = null;
	SignalBeacon[] beaconList;
	float pingStrength;
	Transform qacTransform = null;

	void Start () 
	{
		qacTransform = transform;
	}
	
	void Update () 
	{
		// constantly update ping strength
		updatePingStrength();

		// display the current ping strength, if there is a display attached
		if(signalDisplay != null)
		{
			// Format "#.0" drops a leading zero, so 0.5 shows as ".5".
			signalDisplay.text = pingStrength.ToString("#.0");
		}

		// implement a signal amplitude bar, if there is one
		if(closestBeacon != null && signalBar != null)
		{
			float upScale = closestBeacon.GetPingStrength();
			// Bar width is signalBarMaxScale times the beacon's current fraction of its maximum
			// times beepScaleFactor over distance, e.g. 100 * 0.5 * (0.5 / 10) = 2.5.
			signalBar.localScale = new Vector3(signalBarMaxScale * (upScale / closestBeacon.pingStrengthMax) * (beepScaleFactor / distance2Closest), signalBarScale.y, signalBarScale.z);
		}
		else if(signalBar != null)
		{
			signalBar.localScale = new Vector3(0.0f, signalBarScale.y, signalBarScale.z);
		}
	}

	// retrieves the calculated ping strength
	public float GetPingStrenth()
	{
		return pingStrength;
	}

	// calculates the closest distance beacon, and divides its maximum ping strength by the distance to it
	void updatePingStrength()
	{
		findClosestBeacon();

		// prevent null errors
		if(closestBeacon != null)
		{
			// Strength falls off inversely with distance, e.g. maximum 50 at distance 10 gives 5.
			pingStrength = closestBeacon.pingStrengthMax / distance2Closest;
		}
		else
		{
			pingStrength = 0.0f;
		}
	}

	// essentially a wrapper on what should otherwise be a many line process
	// updates a list of the scene's beacons
	void refreshBeaconList()
	{
		// Searched every frame, so beacons added or removed at runtime are picked up.
		beaconList = FindObjectsOfType(typeof(SignalBeacon)) as SignalBeacon[];
	}

	// Find the closest active beacon to this homing device
	void findClosestBeacon()
	{
		refreshBeaconList();

		// Starting bound; beacons farther than this are never picked.
		float distance = 1000000;
		closestBeacon = null;
		distance2Closest = 0.0f;

		// Iterate through list of beacons and grab the closest one
		foreach(SignalBeacon beacon in beaconList)
		{
			float curDist = Vector3.Distance(beacon.transform.position, qacTransform.position);

			// Inactive beacons are skipped; closestBeacon and distance2Closest always change
			// together.
			if(curDist < distance && beacon.active)
			{
				distance = curDist;
				distance2Closest = distance;

				closestBeacon = beacon;
			}
		}
	}
}
