/*
 * Damages the assigned Killable when a trigger collider tagged differently from this object
 * enters.
 */
using UnityEngine;

public class ProxomityDamage : MonoBehaviour {
	public int damage = 0;
	public Killable subject = null;

	void Start () 
	{
		// Takes the root's tag, so parts of the same object don't hurt it.
		tag = transform.root.tag;
	}
	
	void Update () 
	{
	}

	void OnTriggerEnter(Collider other)
	{
		if(subject != null)
		{
			if(other.tag != tag)
				subject.Damage(damage);
		}
	}
}
