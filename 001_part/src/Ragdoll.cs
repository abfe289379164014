/*
 * Ragdoll that destroys itself after 3 seconds and turns off its own collider after 0.5 seconds.
 * AddForceAtPoint pushes body parts along the hit ray when enmType is not 0. For enmType 0 it
 * pushes the main part back against the ray.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Ragdoll : MonoBehaviour
{
    public Transform mainPart;
    public Transform head;

    public virtual IEnumerator Start ()
    {
        Destroy(transform.gameObject,3);
        yield return new WaitForSeconds(0.5f);       
        collider.enabled = false;        
    }
    public virtual void AddForceAtPoint (Ray ray, int hitPart, int enmType)
    {
        if(enmType != 0)
        {
        	if(hitPart == 0)
        	{
	            // Random.Range(0,10) returns 0 to 9, so only 0 to 3 pass. That gives a 40 percent
	            // chance of a 500 to 1999 push.
	            if(Random.Range(0,10) < 4) mainPart.rigidbody.AddForce(ray.direction * Random.Range(500,2000));
	        }   
            // There is a 1 in 2 chance to push the head with 300 to 599, whatever part was hit.
            if(Random.Range(0,2) == 0) head.rigidbody.AddForce(ray.direction * Random.Range(300,600));             
        }
        else
        {
            mainPart.rigidbody.AddForce(-ray.direction * Random.Range(500,1000));  
        }
    }
    public virtual void Awake ()
    {
    }
    public virtual void Update ()
    {
    }
}
