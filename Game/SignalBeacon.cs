/*
 * Drives a repeating beacon ping. Every pingInterval seconds it resets the strength to its
 * maximum, beeps and flashes the light, and between pings the strength decays. Once deactivated,
 * the beacon hides its light, plays the death sound once and reports zero strength.
 */
using UnityEngine;

public class SignalBeacon : MonoBehaviour {
	public bool active=true;
	public GameObject lightBeacon;
	public AudioSource beepSound;
	public AudioSource deathSound;
	
	public float pingStrengthMax=10;
	public float pingInterval=1.5f;
	public float pingFalloff = 0.5f;
	
	float pingClock;
	
	float pingStrength;
	
	Blink2Mat flasher;
	
	bool tagSwitch;
	bool deathSoundSwitch;
	// Use this for initialization
	void Start () {
		pingStrength = pingStrengthMax;
		// A random start phase staggers beacons so they do not all ping on the same frame.
		pingClock = Random.Range(0,pingInterval*0.5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	if(active){
		
			if(pingClock>0){
				pingClock-=Time.deltaTime;
				if(pingStrength-pingFalloff>0){
					// Decay happens per frame, not per second: with a maximum of 10 and a falloff
					// of 0.5, the strength reaches zero after 20 frames.
					pingStrength-=pingFalloff;
				}else{
					pingStrength=0;
				}
			}else{
				pingClock = pingInterval;
				pingStrength=pingStrengthMax;
				
				
				if(beepSound!=null){
					if(!beepSound.isPlaying){
						beepSound.Play();
					}
				}
				
				if(lightBeacon!=null){
				// Stays true after the first flash; nothing here resets it.
				tagSwitch=true;
				
				if(flasher==null){
				flasher = lightBeacon.GetComponentInChildren<Blink2Mat>();
				}
				
				flasher.Flash();
				
				}
			}
	}else{
		if(lightBeacon!=null){
			lightBeacon.SetActive(false);
			}
			
			if(!deathSoundSwitch){
				if(deathSound!=null){
					if(!deathSound.isPlaying){
						deathSound.Play();
					}
				}
				deathSoundSwitch=true;
			}
			
		pingStrength = 0;
	}
	
	}
	
	
	
	
	public float GetPingStrength(){
		return pingStrength;
	}
	
	public bool TagStatus(){
		return tagSwitch;
	}
	
	
}
