/*
 * Sends the message named by actionMessage to triggetObj whenever this object's collider is
 * clicked.
 */
using UnityEngine;

public class ActionButton : MonoBehaviour {
	public GameObject triggetObj;
	public string actionMessage;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	void OnMouseDown()
	{
		if(triggetObj != null && actionMessage != null)
		{
			triggetObj.SendMessage(actionMessage);
		}
	}
}
