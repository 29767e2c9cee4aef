/*
 * Tracks the player's oxygen. It drains per second at an idle or moving rate, and by a fixed
 * amount on each jump press. At zero it destroys the player when deathOnOxygenOut is set. Each
 * danger level triggers a one-off warning sound and a three-second warning display, while
 * breathing, jump and land sounds follow movement and ground contact. Other scripts move oxygen in
 * and out through OxygenGive and OxygenTake and read it through GetOxygenLevels.
 */
using UnityEngine;

/// <summary>
/// Unity adds a CharacterController and a HomingDevice when this is attached; the controller's
/// moves deliver OnControllerColliderHit.
/// </summary>
[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(HomingDevice))]
public class OxygenPlayerChar : MonoBehaviour {
	// oxygen station, displays oxygen levels
	private float oxygenLevel;
	public float oxygenLevelMax = 100.0f;	// maximum char can have
	public float oxygenUseJump;		// use when jump is triggered (to simulate actual oxygen use due to adernaline or something)
	public float oxygenUseIdle = 0.01f;		// use while standing still
	public float oxygenUseMoving = 0.01f;	// use while moving
	/// <summary>
	/// Thresholds in oxygen units, in any order; each fires its warning only on the first frame
	/// oxygen is at or below it.
	/// </summary>
	public float[] oxygenDangerLevels;
	public KeyCode jumpKey;
	public AudioSource runBreatheSound;
	public AudioSource standBreatheSound;
	public AudioSource struggleBreatheSound;
	public AudioSource oxygenWarningSound;
	public AudioSource[] jumpSounds;
	public AudioSource[] landSounds;
	public TextMesh oxygenLevelDisplay;
	public GameObject oxygenWarningDisplay;
	/// <summary>
	/// Seconds the warning display stays visible; set to 3 on each new danger crossing.
	/// </summary>
	private float oxygenWarningClock;
	private AudioSource internalBreathingSound;
	/// <summary>
	/// One flag per danger level, index-matched to oxygenDangerLevels.
	/// </summary>
	private bool[] oxygenDangerSoundSwitches;
	public bool deathOnOxygenOut = true;
	private bool onGround = true;

	// Use this for initialization
	void Start () 
	{
		// Sized once here, so oxygenDangerLevels must be set before play and keep its length.
		oxygenDangerSoundSwitches = new bool[oxygenDangerLevels.Length];

		for(int i = 0; i < oxygenDangerSoundSwitches.Length; i++)
		{
			oxygenDangerSoundSwitches[i] = false;
		}

		internalBreathingSound = standBreatheSound;
		oxygenLevel = oxygenLevelMax;
		Screen.showCursor = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Only exactly zero on both axes counts as idle. The current breathing clip is stopped
		// before switching, so only one loop plays.
		if(Input.GetAxis("Horizontal") == 0 && Input.GetAxis("Vertical") == 0)
		{
			oxygenLevel -= oxygenUseIdle * Time.deltaTime;

			if(internalBreathingSound != standBreatheSound)
			{
				internalBreathingSound.Stop();
				internalBreathingSound = standBreatheSound;
			}
		}
		else
		{
			oxygenLevel -= oxygenUseMoving * Time.deltaTime;

			if(internalBreathingSound != runBreatheSound)
			{
				internalBreathingSound.Stop();
				internalBreathingSound = runBreatheSound;
			}
		}

		// Every jump press costs oxygen, even in mid-air, but the jump sound plays only from the
		// ground; onGround comes back on the next controller hit.
		if(Input.GetKeyDown(jumpKey))
		{
			oxygenLevel -= oxygenUseJump;

			if(onGround)
			{
				this.PlayRandomSound(ref jumpSounds);
				onGround = false;
			}
		}

		// Manages distress calls and out of oxygen situations
		for(int i = 0; i < oxygenDangerLevels.Length; i++)
		{
			// Crossing several levels in one frame plays the sound once per level; for example,
			// falling from 50 to 10 with levels 40 and 20 triggers both.
			if(oxygenLevel <= oxygenDangerLevels[i] && !oxygenDangerSoundSwitches[i])
			{
				if(oxygenWarningSound != null)
				{
					oxygenWarningSound.Play();
				}

				oxygenDangerSoundSwitches[i] = true;
				oxygenWarningClock = 3;
			}
		}

		// if out, the character dies
		if(oxygenLevel < 0)
		{
			// Clamped to zero first; Destroy acts at the end of the frame, so the display below
			// still updates this frame.
			oxygenLevel = 0;

			if(deathOnOxygenOut)
				Destroy(gameObject);
		}

		// update things
		if(oxygenLevelDisplay != null)
		{
			// The format keeps at least two integer digits and one decimal, so 7.4 shows as
			// "07.4".
			oxygenLevelDisplay.text = oxygenLevel.ToString("#00.0");
		}

		// Restarts the current breathing clip whenever it has stopped, which keeps it looping.
		if(internalBreathingSound != null && !internalBreathingSound.isPlaying)
		{
			internalBreathingSound.Play();
		}

		if(oxygenWarningDisplay != null)
		{
			if(oxygenWarningClock > 0)
			{
				oxygenWarningDisplay.SetActive(true);
				ActivateChildren(oxygenWarningDisplay.transform);
				oxygenWarningClock -= Time.deltaTime;
			}
			else
			{
				// The children are switched off and back on so they are active the next time the
				// root is shown, and then the root itself is hidden.
				DeactivateChildren(oxygenWarningDisplay.transform);
				ActivateChildren(oxygenWarningDisplay.transform);
				oxygenWarningDisplay.SetActive(false);
			}
		}
	}

	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// Any controller hit counts as a landing, including hits against walls.
		if(!onGround)
		{
			this.PlayRandomSound(ref landSounds);
		}

		onGround = true;

		// After the first hit, collisions with objects tagged person are ignored, so the player
		// passes through them.
		if(hit.gameObject.tag == "person")
			Physics.IgnoreCollision(collider, hit.collider);
	}
	
	public float GetOxygenLevels()
	{
		if(oxygenLevel > 0)
			return oxygenLevel;
		else
			return 0;
	}

	public float OxygenGive(float oxLevel)
	{
		// The full request is given only if some oxygen would remain; otherwise whatever is left
		// is given. For example, with 0.05 left and 0.1 asked, it returns 0.05 and leaves 0.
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
	
	public void OxygenTake(float oxLevel)
	{
		// Not capped at oxygenLevelMax.
		oxygenLevel += oxLevel;
	}

	public void ActivateChildren(Transform root)
	{
		// Depth first, through every descendant.
		foreach(Transform t in root)
		{
			t.gameObject.SetActive(true);
			ActivateChildren(t);
		}
	}

	public void DeactivateChildren(Transform root)
	{
		foreach(Transform t in root)
		{
			t.gameObject.SetActive(false);
			DeactivateChildren(t);
		}
	}

	public void PlayRandomSound(ref AudioSource[] sounds)
	{
		// Picks one clip uniformly; an empty array plays nothing.
		if(sounds.Length > 0)
		{
			int randIndex = Random.Range(0, sounds.Length);
			sounds[randIndex].Play();
		}
	}
}
