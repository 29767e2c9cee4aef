/*
 * On each Fire1 press, casts a ray forward up to range, pushes any rigidbody hit at the impact
 * point, and reports this hierarchy's root to the hit object's root as shooter.
 */
using UnityEngine;

public class GravGun : MonoBehaviour {

public int power = 300;
public float range = 500;

public GameObject myMaster;

public virtual void Start(){
    myMaster = transform.root.gameObject;
}

public virtual void Update () {

    if(Input.GetButtonDown("Fire1")){
        RaycastHit hit;
        Rigidbody body = null;
        if(Physics.Raycast(transform.position, transform.forward, out hit, range))body = hit.rigidbody;
        
        // Misses and colliders without a rigidbody stop here.
        if(!body) return;
        
        body.AddForceAtPosition(transform.forward*power, hit.point);
        
        // Receivers lacking SetLastShooter are ignored.
        body.transform.root.gameObject.SendMessage("SetLastShooter", myMaster, SendMessageOptions.DontRequireReceiver);
    }
}
}
