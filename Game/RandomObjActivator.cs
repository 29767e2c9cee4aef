using UnityEngine;



public class RandomObjActivator : MonoBehaviour {

	public GameObject[] objList;

	// Use this for initialization
	void Start () {
	activateRandomObj();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
	void activateRandomObj(){
		
		int obj;
		// Everything is hidden first so exactly one listed object ends up active.
		for(obj=0;obj<objList.Length;obj++){
			if(objList[obj]!=null){
				objList[obj].active = false;
				}
			}

		// Picks any index, including null slots; an empty array makes the access below throw.
		int rando = Random.Range(0,objList.Length);
		
		if(objList[rando]!=null){
			objList[rando].active=true;
			}
	}
}
