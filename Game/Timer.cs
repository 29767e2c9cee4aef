using UnityEngine;

/// <summary>
/// Counts up or down on the attached TextMesh. Once it stops, by reaching zero or by losing
/// activeObj, it switches on timerStopActiveObj and its whole hierarchy every frame.
/// </summary>
public class Timer : MonoBehaviour {
	public bool countdownMode;
	public float timer;
	
	public GameObject activeObj;
	public bool timerActive=true;
	public GameObject timerStopActiveObj;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(GetComponent<TextMesh>()!=null && timerActive){
		try{
			if(!countdownMode){
				timer+=Time.deltaTime;
				// Shows the first five characters. Shorter text makes Substring throw, and the
				// empty catch absorbs this, leaving the previous text.
				GetComponent<TextMesh>().text = timer.ToString().Substring(0,5);
			}else{
			if(timer>0){
				timer-=Time.deltaTime;
				GetComponent<TextMesh>().text = timer.ToString().Substring(0,5);
				}else{
				timer=0;
				timerActive=false;
				}	
			}
		}catch{
			
			}	
		}
	
	if(activeObj==null){
		timerActive=false;
		}
		
		if(!timerActive){
			timerStopActiveObj.SetActive(true);
			ActivateChildren(timerStopActiveObj.transform);
		}
	}
	
	void ActivateChildren(Transform root){
		foreach(Transform item in root){
			item.gameObject.SetActive(true);
			ActivateChildren(item);
		}
	}
}
