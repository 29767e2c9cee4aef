/*
 * Moves a trail object toward a destination after a delay and destroys it on arrival. At start
 * each instance clones itself, building a staggered chain of trails.
 */
using UnityEngine;

public class TeleportTrail : MonoBehaviour {

	public Transform origin;
	public Transform destination;
	
	public float speed = 10;
	
	public float startDelay=0.25f; //trial will only move if there is no delay
	public float startInterval=0.25f;
	
	public int extraTrails=5;
	// Use this for initialization
	void Start () {
		if(origin==null){
		origin = transform;
		}
		
		if(extraTrails>0){
		extraTrails--;
		
		// Each clone runs Start too, so with extraTrails at 5 this makes five clones with delays
		// of 0.5, 0.75, 1.0, 1.25 and 1.5 after the original's 0.25.
		GameObject tObj = Instantiate(gameObject,transform.position,transform.rotation)as GameObject;
		TeleportTrail tTrail = tObj.GetComponent<TeleportTrail>();
		tTrail.extraTrails = extraTrails;
		tTrail.startDelay = startDelay+startInterval;
		
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	if(startDelay<=0){

			if(origin!=null && destination!=null){
				
				Vector3 newPos = Vector3.MoveTowards(transform.position, destination.position, Time.deltaTime*speed);
				transform.position = newPos;
				
				float dist = Vector3.Distance(origin.position,destination.position);
				// Arrival is judged by the gap between origin and destination, which tracks this
				// object's own position when origin defaulted to it.
				if(dist < speed*Time.deltaTime){
					Destroy(gameObject);
					}
				
				}else{
					Destroy(gameObject);
					}
			}else{
				startDelay-=Time.deltaTime;
				}
	}
}
