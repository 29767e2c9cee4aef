/*
 * Shows a scan readout of the probe's current target on a TextMesh, rebuilding the text every
 * frame from the target's life state, oxygen level and optional record fields. It also shows or
 * hides the whole child hierarchy depending on whether the probe has a target.
 */
using UnityEngine;

public class OxygenProbeDisplay : MonoBehaviour {

	public TextMesh txtItemStatus;
	public OxygenProbe myProbe;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Cleared first so that a missing probe or target leaves an empty readout instead of stale
	// data.
	txtItemStatus.text = string.Empty;
	if(myProbe!=null){	
			if(myProbe.GetMyTarget()!=null){
			EnableChildren(transform);
			txtItemStatus.text = "==[SCAN DATA]==========\n";
			
			if(myProbe.GetMyTarget().isAlive()){
				txtItemStatus.text +="life signs: ACTIVE \n";
			}else{
				txtItemStatus.text +="life signs: NEGATIVE \n";
			}
			
			// The format #00.00 pads to two integer digits and two decimals, so an oxygen level of
			// 7.5 reads 07.50.
			txtItemStatus.text +="oxygen: "+myProbe.GetMyTarget().GetOxygenLevels().ToString("#00.00")+"\n";

			if(myProbe.GetMyTarget().name!=string.Empty)
				txtItemStatus.text +="name: "+myProbe.GetMyTarget().name+"\n";
			
			if(myProbe.GetMyTarget().sex!=string.Empty)
				txtItemStatus.text +="sex: "+myProbe.GetMyTarget().sex+"\n";
			
			if(myProbe.GetMyTarget().age!=string.Empty)
				txtItemStatus.text +="age: "+myProbe.GetMyTarget().age+"\n";
			
			if(myProbe.GetMyTarget().position!=string.Empty)
				txtItemStatus.text +="position: "+myProbe.GetMyTarget().position+"\n";
			
			if(myProbe.GetMyTarget().crime!=string.Empty)
				txtItemStatus.text +="crime: "+myProbe.GetMyTarget().crime+"\n";
			
			}else{
			// Reached only when there is a probe but no target; with no probe at all, the children
			// keep whatever state they last had.
			DisableChildren(transform);
			}
		}
	
	}
	
	void DisableChildren(Transform root){
	foreach(Transform item in root){
		item.gameObject.SetActive(false);
		DisableChildren(item);
		}
	}

	void EnableChildren(Transform root){
		foreach(Transform item in root){
			item.gameObject.SetActive(true);
			EnableChildren(item);
		}
	}

}
