/*
 * Lets the player swap oxygen with a character in front of them. Each frame, a ray along the
 * probe's forward axis looks for an OxygenCharacter on the masked layers. Within that character's
 * touchRadius, holding the take or give key moves oxygenTransferRate per frame between it and
 * myMaster. First contact spawns a light that follows the target, and scanClock keeps the target
 * for two seconds after the ray loses it.
 */
using UnityEngine;

public class OxygenProbe : MonoBehaviour {
	public OxygenPlayerChar myMaster;
	public LayerMask oxygenContainerMask;
	public OxygenProbeDisplay probeDisplay;
	public KeyCode oxygenTakeKey;
	public KeyCode oxygenGiveKey;
	public GameObject lightBeacon;
	public AudioSource oxTransferLoop;
	public AudioSource deepBreath;
	public AudioSource clicks;
	public AudioSource detect;
	public AudioSource highBeep;
	public AudioSource intercomm;
	public AudioSource lowBeep;
	public float raycastLength = 250.0f;
	public float oxygenTransferRate = 0.1f;
	OxygenCharacter myTarget = null;
	Transform qacTransform = null;
	
	float scanClock = 0.0f;
	
	// Use this for initialization
	void Start () 
	{
		qacTransform = transform;

		// Gives the display a back reference so it can query this probe's target.
		if(probeDisplay != null)
			probeDisplay.myProbe = this;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Shoot a raycast forward to find an oxygen container in target area
		Ray ray = new Ray(transform.position, qacTransform.forward);

		RaycastHit hit;

		if(Physics.Raycast(ray, out hit, raycastLength, oxygenContainerMask.value))
		{
			// Looking on the hit collider's root object lets colliders on child parts count as
			// hits on the character.
			myTarget = hit.collider.transform.root.gameObject.GetComponent<OxygenCharacter>();
			SignalBeacon qacBeacon = myTarget != null ? myTarget.GetComponentInChildren<SignalBeacon>() : null;

			if(myTarget != null)
			{
				// Targets out of reach are dropped; with touchRadius 3 and a distance of 4,
				// myTarget becomes null.
				if(Vector3.Distance(myTarget.GetTransform().position, qacTransform.position) > myTarget.touchRadius)
				{
					myTarget = null;
				}
				else
				{
					// Indicate presence
					if(qacBeacon != null && qacBeacon.lightBeacon == null && lightBeacon != null)
					{
						// Spawned only while the beacon has no light, so each beacon gets one.
						GameObject qacLight = Instantiate(lightBeacon, qacTransform.position, qacTransform.rotation) as GameObject;

						FixFollow qacFixScript = qacLight.transform.root.GetComponent<FixFollow>();

						// The light follows the target if its root carries a FixFollow.
						if(qacFixScript != null)
							qacFixScript.subject = myTarget.transform;

						qacBeacon.lightBeacon = qacLight;
					}

					if(Input.GetKey(oxygenTakeKey))
					{
						// Applied once per frame while the key is held; the target gives at most
						// what it holds.
						myMaster.OxygenTake(myTarget.OxygenGive(oxygenTransferRate));

						if(oxTransferLoop != null && myTarget.GetOxygenLevels() > 0 && !oxTransferLoop.isPlaying)
						{
							oxTransferLoop.Play();
						}
					}

					// Giving needs the player to have oxygen left.
					if(Input.GetKey(oxygenGiveKey) && myMaster.GetOxygenLevels() > 0)
					{
						myTarget.OxygenTake(myMaster.OxygenGive(oxygenTransferRate));

						if(oxTransferLoop != null && !oxTransferLoop.isPlaying)
						{
							oxTransferLoop.Play();
						}
					}

					// The intercom sounds only when contact is made with scanClock at zero,
					// meaning at least two seconds without contact.
					if(scanClock <= 0 && !intercomm.isPlaying)
					{
						intercomm.Play();
					}

					// Each frame in reach renews the two-second memory.
					scanClock = 2.0f;
				}
			}
		}
		else
		{
			if(scanClock <= 0)
			{
				// A miss clears the target only after the memory has run out.
				myTarget = null;
			}
		}

		if(scanClock > 0)
			scanClock -= Time.deltaTime;
		else
			scanClock = 0;
	}

	public OxygenCharacter GetMyTarget()
	{
		return myTarget;
	}

	public Transform GetTransform()
	{
		return qacTransform;
	}
}
