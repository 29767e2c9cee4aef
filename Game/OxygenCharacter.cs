using UnityEngine;

/// <summary>
/// A survivor with its own oxygen supply, drained over time and shared through OxygenGive and
/// OxygenTake, with its child SignalBeacon's sound and interval following its level.
/// </summary>
public class OxygenCharacter : MonoBehaviour {
	public float oxygenLevelMax = 30.0f;	// maximum char can have
	public float oxygenUse;			// use rate
	public float touchRadius = 3.0f;
	public float heartbeatSlowdownFactor = 0.05f;
	private float oxygenLevel;
	public bool alive = true;
	public AudioSource[] heartBeeps;
	public int[] beepThresholds;
	Transform qacTransform = null;
	
	public string name;
	public string sex;
	public string age;
	public string position;
	public string crime;
	
	SignalBeacon qacSignalBeacon = null;
	
	// Use this for initialization
	void Start () 
	{
		oxygenLevel = oxygenLevelMax;
		// A SignalBeacon among the children is needed whenever heartBeeps is non-empty.
		qacSignalBeacon = GetComponentInChildren<SignalBeacon>();
		qacTransform = transform;

		if(heartBeeps.Length > 0)
			qacSignalBeacon.beepSound = heartBeeps[0];
	}
	
	// Update is called once per frame
	void Update () 
	{		
		oxygenLevel -= oxygenUse * Time.deltaTime;

		// Keep the oxygen level from going below zero
		if(oxygenLevel < 0)
		{
			oxygenLevel = 0;
		}

		if(heartBeeps.Length > 0)
		{
			qacSignalBeacon.beepSound = heartBeeps[0];

			// heartBeeps needs one more entry than beepThresholds, since sound i+1 pairs with
			// threshold i; the last threshold met wins, e.g. thresholds {20, 10} at level 8 pick
			// heartBeeps[2].
			for(int i = 0; i < beepThresholds.Length; i++)
			{
				if(oxygenLevel <= beepThresholds[i])
				{
					qacSignalBeacon.beepSound = heartBeeps[i + 1];
					// Every threshold met lengthens the interval by heartbeatSlowdownFactor times
					// deltaTime squared this frame.
					qacSignalBeacon.pingInterval += heartbeatSlowdownFactor * Time.deltaTime * Time.deltaTime;
				}
			}
		}
		
		// In case of total oxygen depletion, disable character and beacon
		if(oxygenLevel <= 0)
		{
			alive = false;
			if(qacSignalBeacon != null)
				qacSignalBeacon.active = false;

		}
	}
	
	public bool isAlive()
	{
		return alive;
	}
	
	// Donates up to the requested amount of oxygen from this character's own level
	// and returns the amount actually given.
	public float OxygenGive(float oxLevel)
	{
		// Each give call lengthens the beacon's ping interval; OxygenTake shortens it by the same
		// step.
		if(qacSignalBeacon != null)
			qacSignalBeacon.pingInterval += heartbeatSlowdownFactor * Time.deltaTime;		

		// The full amount is given only if some oxygen remains afterwards; otherwise the level is
		// emptied and what was left is returned, e.g. 0.05 left with 0.1 asked returns 0.05.
		if(oxygenLevel - oxLevel > 0)
		{
			oxygenLevel -= oxLevel;
			return oxLevel;
		}
		else
		{
			if(oxygenLevel > 0)
			{
				float remaining = oxygenLevel;
				oxygenLevel = 0;
				return remaining;
			}
			else
				return 0;
		}
	}
	
	// Takes donation of oxygen to self.
	public void OxygenTake(float oxLevel)
	{
		if(qacSignalBeacon != null)
			qacSignalBeacon.pingInterval -= heartbeatSlowdownFactor * Time.deltaTime;

		// No cap at oxygenLevelMax here, so the level can exceed it.
		oxygenLevel += oxLevel;
	}

	public float GetOxygenLevels()
	{
		if(oxygenLevel > 0)
			return oxygenLevel;
		else
			return 0;
	}

	public Transform GetTransform()
	{
		return qacTransform;
	}
}
